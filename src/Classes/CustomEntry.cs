/*
 * An entry field with a 10-unit bottom margin and small black text; the numeric keyboard is set
 * only on iOS.
 */
using Xamarin.Forms;

namespace CyneVex.Classes
{
	public class CustomEntry : Entry
	{
		public CustomEntry ()
		{
			Margin = new Thickness (0,0,0,10);
			FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label)); ;
			TextColor = Color.Black;
			if (Device.OS == TargetPlatform.iOS) {
				Keyboard = Keyboard.Numeric;
			}
		}
	}
}
