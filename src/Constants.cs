using System;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Constants of the water meter module.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// Functions a user can be granted on the reading review setup.
		/// </summary>
		public enum Functions
		{
			View_ReadingReviewSetup		= 2014101,
			Create_ReadingReviewSetup	= 2014102,
			Modify_ReadingReviewSetup	= 2014103,
			Delete_ReadingReviewSetup	= 2014104
		}
	}

	/// <summary>
	/// How a reading exception is processed; the pane lists all but None.
	/// </summary>
	public enum ReadingReviewProcess
	{
		None,
		Exceptions
	}
}
