/*
 * A label preset to the platform's small named font size and black text.
 */
using Xamarin.Forms;

namespace CyneVex.Classes
{
	class CLabel : Label
	{
		public CLabel ()
		{
			FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));
			TextColor = Color.Black;
		}
	}
}
