//
// AUTO GENERATED FILE
//
public static class CurrentCompileTime
{
	/// <summary>
	/// Overwritten by CompileTimeChecker with DateTime.Now text in the generating machine's
	/// culture.
	/// </summary>
	public static readonly string Time = "04/20/2015 10:27:40";
}
