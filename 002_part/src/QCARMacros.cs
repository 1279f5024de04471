/// <summary>
/// This struct includes platform specific terms which are needed in order for the code to work
/// </summary>
internal struct QCARMacros
{
	/// <summary>
	/// Native library name, kept const so it can serve as an attribute argument.
	/// </summary>
	public const string PLATFORM_DLL = "QCARWrapper";	
}
