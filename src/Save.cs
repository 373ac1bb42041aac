/// <summary>
/// Base for each data holder; keeps the define.eSave id given at construction.
/// </summary>
public class Save
{
    private define.eSave m_eId = define.eSave.NUM_OF_SAVE;

    public Save(define.eSave e)
    {
        m_eId = e;
    }

    public define.eSave GetId()
    {
        return m_eId;
    }
}
