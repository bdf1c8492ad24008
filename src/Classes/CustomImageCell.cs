/*
 * An image cell given a fixed row height of 46 on Android, leaving other platforms at their
 * default height.
 */
using Xamarin.Forms;

namespace CyneVex.Classes
{
	public class CustomImageCell : ImageCell
	{
		public CustomImageCell()
		{
			if (Device.OS == TargetPlatform.Android) {
				Height = 46;
			} 
		}
	}
}
