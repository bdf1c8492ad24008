using System;

using Xamarin.Forms;

namespace CyneVex.Classes
{
	public class DoneEntry: Entry
	{
		public double minVal { get; set;}
		public double maxVal { get; set;}

		public DoneEntry()
		{
			TextColor = Color.Black;
			FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			if (Device.OS == TargetPlatform.iOS) {
				Keyboard = Keyboard.Numeric;
			}

			Unfocused += checkS;
		}	

		void checkS(object sender, FocusEventArgs e){
			var ent = sender as DoneEntry;

			if (ent.Text == null || String.IsNullOrWhiteSpace(ent.Text)){
				ent.Text = "0";
			}
		}

		void checkT (object sender, TextChangedEventArgs e){
		}
	}
}
