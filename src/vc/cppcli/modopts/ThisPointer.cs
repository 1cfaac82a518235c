namespace vc.cppcli.modopts
{
	/// <summary>
	/// Imitates a C++ based this pointer.
	/// </summary>
	internal class ThisPointer
	{
	}
}
