/*
 * Declares an options class with no fields or methods beyond an empty constructor.
 */
namespace selbeZa
{
	public class csiMergeOptions
	{
		public csiMergeOptions()
		{

		}

	}
}
