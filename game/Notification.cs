/*
 * Holds one message to be sent: a name, an optional body, and an optional tag that is exposed as
 * Type.
 */
using UnityEngine;
public class Notification
{

	private string m_name;
	private string m_tag;
	private object m_body;

	public Notification(string name) : this(name, null, null) { }

	public Notification(string name, object body) : this(name, body, null) { }

	/// <summary>
	/// The shorter constructors pass null for the body and tag they omit.
	/// </summary>
	public Notification(string p_strMsgName, object p_body, string p_strTag)
	{

		this.m_name = p_strMsgName;
		this.m_body = p_body;
		this.m_tag = p_strTag;
	}

	public string Name
	{

		get { return this.m_name; }
	}

	public object Body
	{

		get { return this.m_body; }
		set { this.m_body = value; }
	}

	public string Type
	{

		get { return this.m_tag; }
		set { this.m_tag = value; }
	}

}
