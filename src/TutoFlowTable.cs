/*
 * Parses a tutorial script from XML into an ordered list of steps, each an instance of a Tag
 * subclass. ReadFromText tests every element name at any depth and, for the eight step names it
 * knows (wait, ui, arrow, target_active, enable_btns, enable_btn, call, exit), builds the matching
 * tag; most of these use a per-tag reader that consumes the element up to its end tag, so children
 * such as a ui inside a wait are not taken again as separate steps. Other elements, including the
 * root, are passed over while their children are still scanned. ReadFromResources passes a
 * resource asset's text to ReadFromText. New steps are appended, so loading a different script
 * needs Clear first, and callers walk the result with GetCount and Get.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class TutoFlowTable : Save
{
    /// <summary>
    /// Base of every step; m_iIndex records the step's position in m_tTable and stays 0 for tags
    /// nested inside a wait.
    /// </summary>
    public class Tag
    {
        public int m_iIndex;
    }

    /// <summary>
    /// A wait step may set a time and up to four conditions; each condition stays null unless its
    /// element appears, and a repeated one replaces the earlier.
    /// </summary>
    public class WaitTag : Tag
    {
        public float sec;
        public UITag ui;
        public BtnInputTag btnInput;
        public TargetActiveTag targetActive;
        public LabelTextCountTag lableTextCount;
    }

    /// <summary>
    /// code starts at -1, so a ui element without a code child is told apart from code 0.
    /// </summary>
    public class UITag : Tag
    {
        public string id;
        public int code = -1;
        public bool show;
    }

    public class ArrowTag : Tag
    {
        public string pos;
        public string dir;
        public bool show;
    }

    public class EnableBtnsTag : Tag
    {
        public bool enable;
    }

    public class EnableBtnTag : Tag
    {
        public string pos;
        public bool enable;
    }

    public class BtnInputTag : Tag
    {
        public string pos;
        public string input;
    }

    public class TargetActiveTag : Tag
    {
        public string pos;
        public bool active;
    }

    public class LabelTextCountTag : Tag
    {
        public string pos;
        public int limit;
    }

    public class CallTag : Tag
    {
        public string name;
    }

    public class ExitTag : Tag
    {
        public int no;
    }

    /// <summary>
    /// Steps in document order; Get reads them by position.
    /// </summary>
    List<Tag> m_tTable = new List<Tag>();

    public TutoFlowTable(define.eSave e) : base(e) { }

    /// <summary>
    /// Needed before loading another script, as ReadFromText only appends.
    /// </summary>
    public void Clear()
    {
        m_tTable.Clear();
    }

    public int GetCount() { return m_tTable.Count; }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside 0 to GetCount() - 1.
    /// </summary>
    public Tag Get(int iIndex) { return m_tTable[iIndex]; }

    public bool ReadFromResources(string tPath)
    {
        // With as, an object that is not a TextAsset becomes null, and reading its text then
        // throws NullReferenceException.
        TextAsset tAsset = ResMgr.Load(tPath) as TextAsset;
        return ReadFromText(tAsset.text);
	}

	public bool ReadFromText(string pText)
    {
        XmlTextReader xr = new XmlTextReader(new StringReader(pText));
        xr.XmlResolver = null;

        while (xr.Read())
		{
			// Every element at any depth is tested by name; text, end tags and unknown names fall
			// through to the next read.
			if(xr.NodeType != XmlNodeType.Element) continue;

            if (xr.Name.CompareTo("wait") == 0)
            {
                WaitTag tWait = new WaitTag();
                // ReadWaitTag reads through the wait's end tag before the index is set, so nested
                // elements are consumed here.
                ReadWaitTag(xr, tWait);
                // The index is the count before the add, e.g. the third step gets 2, matching
                // Get(2).
                tWait.m_iIndex = m_tTable.Count;
                m_tTable.Add(tWait);
            }
            else if (xr.Name.CompareTo("ui") == 0)
            {
                UITag tUI = new UITag();
                ReadUITag(xr, tUI);
                tUI.m_iIndex = m_tTable.Count;
                m_tTable.Add(tUI);
            }
            else if (xr.Name.CompareTo("arrow") == 0)
            {
                ArrowTag tArrow = new ArrowTag();
                ReadArrowTag(xr, tArrow);
                tArrow.m_iIndex = m_tTable.Count;
                m_tTable.Add(tArrow);
            }
            else if (xr.Name.CompareTo("target_active") == 0)
            {
                TargetActiveTag tTargetActive = new TargetActiveTag();
                ReadTargetActiveTag(xr, tTargetActive);
                tTargetActive.m_iIndex = m_tTable.Count;
                m_tTable.Add(tTargetActive);
            }
            else if (xr.Name.CompareTo("enable_btns") == 0)
            {
                EnableBtnsTag tEnableBtns = new EnableBtnsTag();
                // enable_btns carries its value as bare text; bool.Parse accepts true or false in
                // any letter case and throws on anything else, including an empty element.
                tEnableBtns.enable = bool.Parse( ReadText(xr) );
                tEnableBtns.m_iIndex = m_tTable.Count;
                m_tTable.Add(tEnableBtns);
            }
			else if (xr.Name.CompareTo("enable_btn") == 0)
			{
				EnableBtnTag tEnableBtn = new EnableBtnTag();
				ReadEnableBtnTag(xr, tEnableBtn);
				tEnableBtn.m_iIndex = m_tTable.Count;
				m_tTable.Add(tEnableBtn);
			}
			else if (xr.Name.CompareTo("call") == 0)
            {
                CallTag tCall = new CallTag();
                ReadCallTag(xr, tCall);
                tCall.m_iIndex = m_tTable.Count;
                m_tTable.Add(tCall);
            }
            else if(xr.Name.CompareTo("exit") == 0)
            {
                ExitTag tExit = new ExitTag();
                // exit also carries a bare number; empty or non-numeric text throws.
                tExit.no = int.Parse( ReadText(xr) );
                tExit.m_iIndex = m_tTable.Count;
                m_tTable.Add(tExit);
            }
        }
        xr.Close();
        return true;
    }

    void ReadWaitTag(XmlTextReader xr, WaitTag pTag)
	{
		// Nested readers return at their own end tags, so the loop resumes here with the next
		// sibling until the wait's end tag.
		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:	
					if(xr.Name.CompareTo("sec") == 0)
					{
						// float.Parse uses the invariant culture, so a decimal point is read the
						// same on every locale.
						pTag.sec = float.Parse( ReadText(xr), System.Globalization.CultureInfo.InvariantCulture );
					}
                    else if (xr.Name.CompareTo("ui") == 0)
                    {
                        pTag.ui = new UITag();
                        ReadUITag(xr, pTag.ui);
                    }
                    else if (xr.Name.CompareTo("btn_input") == 0)
                    {
                        pTag.btnInput = new BtnInputTag();
                        ReadBtnInputTag(xr, pTag.btnInput);
                    }
                    else if (xr.Name.CompareTo("target_active") == 0)
                    {
                        pTag.targetActive = new TargetActiveTag();
                        ReadTargetActiveTag(xr, pTag.targetActive);
                    }
                    else if (xr.Name.CompareTo("label_text_count") == 0)
                    {
                        pTag.lableTextCount = new LabelTextCountTag();
                        ReadLabelTextCountTag(xr, pTag.lableTextCount);
                    }
                    break;
				case XmlNodeType.EndElement:
					if(xr.Name.CompareTo("wait") == 0)
					{
						return;
					}
					break;
			}
		}
	}

    void ReadUITag(XmlTextReader xr, UITag pTag)
    {
        // Used both for top-level ui steps and for a ui inside a wait; either way it stops at the
        // first ui end tag.
        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    if (xr.Name.CompareTo("id") == 0)
                    {
                        pTag.id = ReadText(xr);
                    }
                    else if (xr.Name.CompareTo("code") == 0)
                    {
                        // Replaces the default -1 only when present; an empty code element throws.
                        pTag.code = int.Parse( ReadText(xr) );
                    }
                    else if (xr.Name.CompareTo("show") == 0)
                    {
                        // Unlike active in target_active, show must be true or false, or
                        // bool.Parse throws.
                        pTag.show = bool.Parse(ReadText(xr));
                    }
                    break;
                case XmlNodeType.EndElement:
                    if (xr.Name.CompareTo("ui") == 0)
                    {
                        return;
                    }
                    break;
            }
        }
    }

    void ReadArrowTag(XmlTextReader xr, ArrowTag pTag)
    {
        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    if (xr.Name.CompareTo("pos") == 0)
                    {
                        // pos and dir are kept as raw strings; an empty element gives an empty
                        // string.
                        pTag.pos = ReadText(xr);
                    }
                    else if (xr.Name.CompareTo("dir") == 0)
                    {
                        pTag.dir = ReadText(xr);
                    }
                    else if (xr.Name.CompareTo("show") == 0)
                    {
                        pTag.show = bool.Parse(ReadText(xr));
                    }
                    break;
                case XmlNodeType.EndElement:
                    if (xr.Name.CompareTo("arrow") == 0)
                    {
                        return;
                    }
                    break;
            }
        }
    }

	void ReadBtnInputTag(XmlTextReader xr, BtnInputTag pTag)
	{
		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("pos") == 0)
					{	
						pTag.pos = ReadText(xr);
					}
					else if(xr.Name.CompareTo("input") == 0)
                    {
						pTag.input = ReadText(xr);
					}
					break;
				case XmlNodeType.EndElement:
					if(xr.Name.CompareTo("btn_input") == 0)
					{
						return;
					}
					break;
			}
		}
	}

	void ReadTargetActiveTag(XmlTextReader xr, TargetActiveTag pTag)
	{
		while ( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("active") == 0)
					{
						// Exact comparison with "true": any other text, such as True or an empty
						// element, sets false instead of throwing.
						if( ReadText(xr).CompareTo("true") == 0 )
						{
							pTag.active = true;
						}
						else
						{
							pTag.active = false;
						}
					}
                    else if (xr.Name.CompareTo("pos") == 0)
					{
						pTag.pos = ReadText(xr);
					}
                    break;
				case XmlNodeType.EndElement:
					if(xr.Name.CompareTo("target_active") == 0)
					{
						return;
					}
					break;
			}
		}
	}

    void ReadLabelTextCountTag(XmlTextReader xr, LabelTextCountTag pTag)
    {
        while (xr.Read())
        {
            switch (xr.NodeType)
            {
                case XmlNodeType.Element:
                    if (xr.Name.CompareTo("limit") == 0)
                    {
                        // limit must be an integer; empty text throws.
                        pTag.limit = int.Parse(ReadText(xr));
                    }
                    else if (xr.Name.CompareTo("pos") == 0)
                    {
                        pTag.pos = ReadText(xr);
                    }
                    break;
                case XmlNodeType.EndElement:
                    if (xr.Name.CompareTo("label_text_count") == 0)
                    {
                        return;
                    }
                    break;
            }
        }
    }

	void ReadEnableBtnTag(XmlTextReader xr, EnableBtnTag pTag)
	{
		while( xr.Read() )
		{
			switch( xr.NodeType )
			{
				case XmlNodeType.Element:
					if(xr.Name.CompareTo("pos") == 0)
					{	
						pTag.pos = ReadText(xr);
					}
					else if(xr.Name.CompareTo("enable") == 0)
					{
						pTag.enable = bool.Parse( ReadText(xr) );
					}
                    break;
				case XmlNodeType.EndElement:
					if(xr.Name.CompareTo("enable_btn") == 0)
					{
						return;
					}
					break;
			}
		}
	}

    void ReadCallTag(XmlTextReader xr, CallTag pTag)
    {
        while( xr.Read() )
        {
            switch( xr.NodeType )
            {
                case XmlNodeType.Element:
                    if(xr.Name.CompareTo("name") == 0)
                    {	
                        // An absent name element leaves name null; an empty one gives an empty
                        // string.
                        pTag.name = ReadText(xr);
                    }
                    break;
                case XmlNodeType.EndElement:
                    if(xr.Name.CompareTo("call") == 0)
                    {
                        return;
                    }
                    break;
            }
        }
    }

	/// <summary>
	/// Returns the element's text, and an empty string for an empty element or at end of input.
	/// </summary>
	string ReadText(XmlTextReader xr)
	{
		if(xr.IsEmptyElement) return string.Empty;
		while( xr.Read() )
		{
			// Whitespace and comment nodes are skipped, so an element holding only those also
			// reaches its end tag and yields an empty string.
			if(xr.NodeType == XmlNodeType.EndElement) return string.Empty;
			if(xr.NodeType != XmlNodeType.Text)
			{
				continue;
			}
			else
			{
				// The reader stays on the text node, so the field's end tag is read next by the
				// caller's loop.
				return xr.Value;
			}
		}
		return string.Empty;
	}
}
