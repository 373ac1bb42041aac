/// <summary>
/// Empty common base type from which every message class here derives.
/// </summary>
public class protocol
{
}
