namespace Velrelin.GoGame
{
	/// <summary>
    /// Go node event handler delegate. 
	/// </summary>
	public delegate void GoNodeEventHandler(object sender, GoNodeEventArgs e);
}
