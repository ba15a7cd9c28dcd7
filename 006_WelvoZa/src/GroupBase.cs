/*
 * Serializable records for page groups, where each group holds a list of components.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ComponentBase
{
	public string id;

	public string compType;

	public string location;

	/// <summary>
	/// Turns a '#'-separated location into a slash path, e.g. "a#b" gives "/a/b"; a null location
	/// throws.
	/// </summary>
	public override string ToString()
	{
		return $"/{location.Replace('#', '/')}";
	}
}

[Serializable]
public class GroupBase
{
	public string id;

	public string name;

	public List<ComponentBase> components;
}
