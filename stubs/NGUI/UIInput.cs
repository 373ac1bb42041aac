// Stand-in for NGUI's UIInput: a text field. Its label shows the value, or defaultText when empty.
// Submit runs onSubmit and reports "OnSubmit" through UICamera.Notify (UIInput.current is the field).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	static public UIInput		current;

	public UILabel				label;
	public string				defaultText;
	public List<EventDelegate>	onSubmit	= new List<EventDelegate>();
	string						m_pValue	= "";

	public string value
	{
		get { return m_pValue; }
		set
		{
			m_pValue = value ?? "";
			if (label != null) label.text = m_pValue.Length == 0 ? defaultText : m_pValue;
		}
	}

	public string text { get { return value; } set { this.value = value; } }

	void Start()
	{
		if (label != null && m_pValue.Length == 0 && string.IsNullOrEmpty(defaultText)) defaultText = label.text;
	}

	public void Submit()
	{
		UIInput prev = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		UICamera.Notify(gameObject, "OnSubmit", null);
		current = prev;
	}
}
