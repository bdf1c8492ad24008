/*
 * A text field with small black text that notes its number when it gains focus. If it is left
 * blank when focus is lost, it restores that number, or "0" when nothing usable was noted.
 */
using System;

using Xamarin.Forms;

namespace CyneVex.Classes
{
	public class DoneEntry: Entry
	{
		public double minVal { get; set;}
		public double maxVal { get; set;}
		/// <summary>
		/// Set by the Focused handler; it stays null until the field is first focused, and also
		/// when the text was null at focus time.
		/// </summary>
		string focusedValue;

		public DoneEntry()
		{
			TextColor = Color.Black;
			FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			if (Device.OS == TargetPlatform.iOS) {
				Keyboard = Keyboard.Numeric;
			}

			Focused += keepS;
			Unfocused += checkS;
		}	

		// The number the field shows when it is focused, before the page clears it for typing.
		void keepS(object sender, FocusEventArgs e){
			// Keeps only the part before the first space or percent sign, e.g. "12.5 dB" gives
			// "12.5" and "40%" gives "40"; null text leaves null.
			focusedValue = (sender as DoneEntry).Text?.Split (' ', '%') [0];
		}

		void checkS(object sender, FocusEventArgs e){
			var ent = sender as DoneEntry;

			if (ent.Text == null || String.IsNullOrWhiteSpace(ent.Text)){
				ent.Text = String.IsNullOrWhiteSpace(focusedValue) ? "0" : focusedValue;
			}
		}

		void checkT (object sender, TextChangedEventArgs e){
		}
	}
}
