namespace DevX85
{
	public static class Extensions
	{
		/// <summary>
		/// False for null or empty; whitespace counts as valid.
		/// </summary>
		public static bool isValid(this string str)
		{
			if (str == null) return false;
			if (str.Length == 0) return false;
			return true;
		}
	}
}
