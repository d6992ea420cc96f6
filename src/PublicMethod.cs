public static class PublicMethod {
	/// <summary>
	/// Joins the parts in order, with no separator.
	/// </summary>
	public static string StringBuild(params string[] parts){
		return string.Concat(parts);
	}
}
