using UnityEngine;//Debug
using System;
using System.IO;

public class CompileTimeChecker 
{//if the stored compile time is different to the current time then
 //the generated file is rewritten.
 //IMPORTANT: has to call CreateNewBuildVersionClassFile which will forcefully recompile the assembly
    private const string ClassName = "CurrentCompileTime";
	private const string TargetCodeFile = "Assets/Scripts/Config/CurrentCompileTime.cs";

	public CompileTimeChecker()
	{
		// Culture-dependent text at one-second resolution, so it matches the stored value only
		// within the same second; in practice the file is rewritten on almost every construction.
		string compileTime = System.DateTime.Now.ToString();
		
		string uniqueCompileTime = CurrentCompileTime.Time;
		if (uniqueCompileTime != compileTime)
		{//if the Time value does not match with the current time then build the new code
			CreateNewBuildVersionClassFile(compileTime);
		} 
	}

	/// <summary>
	/// Create a new file based upon the new build code, this make the new value available immediately (assuming that the load order is suffieciently late )
	/// If load order is early then the new value is available next build, but where's the harm in that?
	/// </summary>
	private static string CreateNewBuildVersionClassFile(string compileTime)
	{
		using (StreamWriter file = new StreamWriter(TargetCodeFile, false))
		{// note: overwrite is called "Append" and is the second parameter
			try
			{
				string code = GenerateCode(compileTime);
				file.WriteLine("{0}", code);
			}
			catch (Exception exp)
			{
				string message = " threw:\n" + exp.ToString();
				Debug.LogError(message);
			}
		}
		// The path is returned even when generation failed and was only logged.
		return TargetCodeFile;
	}

	/// <summary>
	/// GenerateCode
	/// </summary>
	/// <returns>The generated source code</returns>
	private static string GenerateCode(string compileTime)
	{
		string code = "//\n// AUTO GENERATED FILE\n//\n"; //1
		code += "public static class CurrentCompileTime\n{\n"; //2
		// The time is inserted between quotes without escaping, so the formatted date must not
		// contain a double quote or backslash.
		code += "\tpublic static readonly string Time = \"" + compileTime + "\";"; //3
		code += "\n}\n"; //4
		return code;
	}
}
