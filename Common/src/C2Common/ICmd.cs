namespace C2Common
{
	/// <summary>
	/// A command sent through a commands dispatcher; its type and values tell what to do.
	/// </summary>
	public interface ICmd
	{
	}

	/// <summary>
	/// Marks a command that may be carried out in the background, without the user waiting for it.
	/// </summary>
	public interface ICmdBackground
	{
	}
}
