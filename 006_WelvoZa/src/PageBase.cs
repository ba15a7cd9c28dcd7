/*
 * Page record whose ToString puts a slash before its id, e.g. "home" gives "/home".
 */
using System;

[Serializable]
public class PageBase
{
	public string id;

	public override string ToString()
	{
		return $"/{id}";
	}
}
