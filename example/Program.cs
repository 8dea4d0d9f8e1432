public static class Program
{
	public static void Main()
	{
		throw new System.NotImplementedException("issue 3: the start example");
	}
}
