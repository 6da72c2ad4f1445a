namespace ZalneRio.IAWPS.Utils
{
	/// <summary>
	/// Class of specific functions
	/// </summary>
	internal class UtilsFunctions
	{
		#region  Constructors
		#endregion

		#region  Functions
		#endregion
	}
}
