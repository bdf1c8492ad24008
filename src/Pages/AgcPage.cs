/*
 * Shows an antenna gain calculator page where the user types dish diameter, efficiency and
 * frequency, and the gain label is updated as they type. A working `AgcCalc` is first filled from
 * the shared `App.AGC` values, so the page opens with the last stored inputs. Each entry goes
 * through a cycle of handlers. Focusing it clears the text. Every keystroke is validated in its
 * `TextChanged` handler, which writes the parsed number into the working calculator and into
 * `App.AGC` and then recalculates. Leaving the entry clamps the value to its range and appends a
 * unit suffix, with the `TextChanged` handler detached so that the suffix is not validated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Globalization;

using Xamarin.Forms;

namespace CyneVex.Pages
{
	/// <summary>
	/// Page that owns one working calculator instance; every input handler writes into it and into
	/// the matching `App.AGC` field, so the values persist beyond this page.
	/// </summary>
	public class AgcPage : ContentPage
	{
        /// <summary>
        /// Matches a whole string made only of digits, dots and commas, with at least one
        /// character. For example, "12,5" matches, while "12 m", "-3" and the empty string do not.
        /// </summary>
        static readonly Regex Validator = new Regex(@"^([0-9.,])+$");

        //temporary engine
        Functions.AgcCalc agc = new Functions.AgcCalc();

        //Local display labels
        Label dishdia = new Label();
        Label effic = new Label();
        Label freq = new Label();
        Label gain = new Label();

        //Local static labels
        Label dishTitel = new Label();
        Label efficTitel = new Label();
        Label freqTitel = new Label();
        Label gainTitel = new Label();

        //Local picker
        Picker testpicker = new Picker();

        //Local sliders
        Slider dishslider = new Slider(1, 100, 10);
        Slider efficslider = new Slider(1, 100, 60);
        Slider freqslider = new Slider(10, 300, 120);

        //Local Engine
        Functions.GtCalc gtcalc = new Functions.GtCalc();

        //Local entries
        Classes.DoneEntry dishentry = new Classes.DoneEntry();
        Classes.DoneEntry effentry = new Classes.DoneEntry();
        Classes.DoneEntry freqentry = new Classes.DoneEntry();

        //Background
        Image background = new Image();
		
		/// <summary>
		/// Builds the layout inside the inner block, then sets the entry texts from `App.AGC` and
		/// wires the entry handlers. The handlers are attached last, so setting the initial texts
		/// does not run the keystroke validation.
		/// </summary>
		public AgcPage()
		{
            {
                Title = "Antenna Gain Calculations";

                dishTitel.Text = "Dish Diameter";
                dishdia.Text = "1.0 m";
                dishTitel.TextColor = Color.Black;

                efficTitel.Text = "Efficiency";
                effic.Text = "60 %";
                efficTitel.TextColor = Color.Black;
                
                freqTitel.Text = "Frequency";
                freq.Text = "12 GHz";
                freqTitel.TextColor = Color.Black;

                gainTitel.Text = "Antenna Gain: ";
                gainTitel.TextColor = Color.Black;

                //Set temporary engine
                agc.efficiency = App.AGC.efficiency;
                // Copies the stored inputs into the working calculator so the first gain shown
                // matches the values the entries display below.
                agc.frequency = App.AGC.frequency;

                agc.dishdiameter = App.AGC.dishdiameter;
                // `calculate` must run before `antennagain` is read; otherwise the label would
                // show whatever the calculator held before the inputs were set.
                agc.calculate();

                gain.Text = agc.antennagain.ToString("0.0") + " dB";
                gain.TextColor = Color.Black;

                //Color Local elements
                dishdia.TextColor = Color.Black;
                effic.TextColor = Color.Black;
                freq.TextColor = Color.Black;

                //Background
                background.Aspect = Aspect.AspectFill;
                // Tablets get a different background image file; every other idiom uses the same
                // fallback image.
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    background.Source = ImageSource.FromFile("backgroundportrait");
                }
                else
                {
                    background.Source = ImageSource.FromFile("cynevexb");
                }

                //Add Image
                var image = new Image
                {
                    Source = ImageSource.FromFile("smwlogo.png"),
                    WidthRequest = 128,
                    HeightRequest = 33
                };

                var arrow = new Image
                {
                    Source = ImageSource.FromFile("arrow.png"),
                    HeightRequest = 42 + 6,
                    WidthRequest = 48,
                    Margin = new Thickness(0, 0, 0, 0)
                };

                //Add icon
                Image tip = new Image()
                {
                    Source = ImageSource.FromFile("tipicon.png"),
                    HeightRequest = 28,
                    WidthRequest = 28,
                    Margin = new Thickness(0, 0, 0, 0)
                };

                //Create information grid with wires
                var agcGrid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 4
                };

                //Create information grid without wires
                var agcInfo = new Grid 
                {
                    RowSpacing = 1,
                    ColumnSpacing = 4,
                };

                //Create wire boxes
                BoxView wire1 = new BoxView
                {
                    Color = Color.White,
                    HeightRequest = 2,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                BoxView wire2 = new BoxView
                {
                    Color = Color.White,
                    HeightRequest = 1,
                    Margin = new Thickness(0, 2, 0, 2)
                };

                BoxView wire3 = new BoxView
                {
                    Color = Color.White,
                    HeightRequest = 1,
                    Margin = new Thickness(0, 2, 0, 2)
                };
                //Create wire frame
                var agcframe1 = new Frame
                {
                    Content = agcGrid,
                    BackgroundColor = new Color(192, 192, 192, 0.6),
                    HasShadow = false,
                    OutlineColor = Color.White,
                    Padding = new Thickness(4, 4, 4, 4),
                };

                //Create layout and add grid
                var absoluteLayout = new AbsoluteLayout();
                // The logo sits at a fixed 6,6 offset at its own 128x33 size, so it ends 39 units
                // down, just above the frame placed at y 44.
                AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(image, new Rectangle(6, 6, 128, 33));

                AbsoluteLayout.SetLayoutFlags(agcGrid, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(agcGrid,
                    new Rectangle(
                        0,
                        0,
                        .945,
                        AbsoluteLayout.AutoSize));

                // X is proportional, so 0.5 centres the frame horizontally. Y stays absolute at
                // 44, below the logo. The width is 94.5% of the layout, and the height follows the
                // grid content.
                AbsoluteLayout.SetLayoutFlags(agcframe1, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(agcframe1,
                    new Rectangle(
                        .5,
                        44,
                        .945,
                        AbsoluteLayout.AutoSize));

                // The tip icon is placed at 95% of the layout width, with a top of 9.5. Its
                // 28-unit height centres it at about 23.5, level with the logo centre at 22.5.
                AbsoluteLayout.SetLayoutFlags(tip, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(tip, new Rectangle(.95, 9.5, 28, 28));

                // The background is stretched over the whole layout with proportional width and
                // height of 1.
                AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
                AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));

                tip.HorizontalOptions = LayoutOptions.End;

                // Ten rows repeat in groups of three: a title row, an entry row, and a
                // fixed-height row that holds a white divider. The last row is 36 units tall and
                // holds the gain result.
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8) });
                agcGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(36) });
                // Two fixed 110-unit columns are followed by a star column that takes the
                // remaining width, so the dividers spanning all three columns stretch with the
                // frame.
                agcGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
                agcGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
                agcGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                // The `Add(view, left, right, top, bottom)` bounds are exclusive at the right and
                // bottom. Titles span columns 0–1, entries sit in column 0 only, and each divider
                // spans all three columns.
                agcGrid.Children.Add(dishTitel, 0, 2, 0, 1);
                agcGrid.Children.Add(dishentry, 0, 1, 1, 2);
                agcGrid.Children.Add(wire1, 0, 3, 2, 3);

                agcGrid.Children.Add(efficTitel, 0, 2, 3, 4);
                agcGrid.Children.Add(effentry, 0, 1, 4, 5);
                agcGrid.Children.Add(wire2, 0, 3, 5, 6);

                agcGrid.Children.Add(freqTitel, 0, 2, 6, 7);
                agcGrid.Children.Add(freqentry, 0, 1, 7, 8);
                agcGrid.Children.Add(wire3, 0, 3, 8, 9);

                // The gain caption takes column 0 and the computed value spans columns 1–2 in the
                // final 36-unit row. Both are centred vertically further down.
                agcGrid.Children.Add(gainTitel, 0, 1, 9, 10);
                agcGrid.Children.Add(gain, 1, 3, 9, 10);

                // Children are drawn in the order they are added, so the background must be added
                // first to stay behind the logo, the icon and the frame.
                absoluteLayout.Children.Add(background);
                absoluteLayout.Children.Add(image);
                absoluteLayout.Children.Add(tip);
                absoluteLayout.Children.Add(agcframe1);
                

                gainTitel.VerticalOptions = LayoutOptions.Center;
                gain.VerticalOptions = LayoutOptions.Center;

                // The absolute layout is wrapped in a scroll view so the frame can still be
                // reached when it is taller than the screen.
                var scrollView = new ScrollView
                {
                    Content = absoluteLayout
                };

                Content = scrollView;

                //Tapped event for tip icon
                var tapGestureRecognizer = new TapGestureRecognizer();
                // The icon is dimmed to half opacity for 200 ms as tap feedback, then restored
                // before the tooltip page opens.
                tapGestureRecognizer.Tapped += async (s, e) => {
                    tip.Opacity = 0.5;
                    await Task.Delay(200);
                    tip.Opacity = 1;
                    infoTap();
                };
                tip.GestureRecognizers.Add(tapGestureRecognizer);
            }

            // The initial texts carry unit suffixes. This is safe only because the `TextChanged`
            // validators are attached afterwards, since "10 m" would fail `IsValid`.
            dishentry.Text = App.AGC.dishdiameter.ToString() + " m";
            dishentry.Placeholder = "   m";

            effentry.Text = App.AGC.efficiency.ToString() + "%";
            effentry.Placeholder = "   %";

            freqentry.Text = App.AGC.frequency.ToString() + " GHz";
            freqentry.Placeholder = "   GHz";

            //Local events for Sliders
            dishslider.ValueChanged += dishSliderChanged;
            efficslider.ValueChanged += effSliderChanged;
            freqslider.ValueChanged += freqSliderChanged;

            //Local events for Entries
            dishentry.Focused += focusText;
            // All three entries share the same cycle. Focusing clears the text, typing is
            // validated per keystroke, and unfocusing clamps the value and re-adds the unit.
            dishentry.Unfocused += dishUnfocusText;
            dishentry.TextChanged += dishTextChange;

            effentry.Focused += focusText;
            effentry.Unfocused += effUnfocusText;
            effentry.TextChanged += effTextChange;

            freqentry.Focused += focusText;
            freqentry.Unfocused += freqUnfocusText;
            freqentry.TextChanged += freqTextChange;
		}

        //Opens the tooltip window
        async void infoTap()
        {
            // Opens the tooltip as a modal page on top of this page's navigation stack.
            var agctippage = new CyneVex.Tooltip.agctippage();
            await Navigation.PushModalAsync(agctippage);
        }

        /// <summary>
        /// True only when the whole string consists of digits, dots or commas; used as one of the
        /// keystroke checks.
        /// </summary>
        public static bool IsValid(string str)
        {
            return Validator.IsMatch(str);
        }

        /// <summary>
        /// Returns true only for non-blank text whose first character is a digit. When the first
        /// character is not a digit, it also clears the sender's text, which raises `TextChanged`
        /// again with null and sets that input to 0. Typing ".5" therefore clears the entry, and
        /// "0.5" has to be typed instead.
        /// </summary>
        private bool checkDigit(Object sender, String s)
        {
            if (!String.IsNullOrWhiteSpace(s))
            {
                if (!Char.IsDigit(s[0]))
                {
                    (sender as Classes.DoneEntry).Text = null;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the entry on focus so the user types a bare number without the unit. The cleared
        /// text raises `TextChanged` with null, so the input is set to 0 and the gain is
        /// recalculated before anything is typed.
        /// </summary>
        void focusText(Object sender, FocusEventArgs e)
        {
            (sender as Classes.DoneEntry).Text = null;
        }

        /// <summary>
        /// Runs when the diameter entry loses focus. It parses the typed number, rounds it to three
        /// places, clamps it to at most 100 and appends " m".
        /// </summary>
        void dishUnfocusText(Object sender, FocusEventArgs e)
        {
            Double result = 0;
            // The handler is detached so that rewriting the text here, including the " m" suffix,
            // is not rejected and reverted by the keystroke validator.
            dishentry.TextChanged -= dishTextChange;
            string str = dishentry.Text;

            if (str != null && str.Length > 5)
            {
                str.Remove(str.Length - 1);
            }

            // A null text means nothing was typed after focusing, so the result stays 0 and the
            // entry shows "0 m".
            if (str != null)
            {
                result = Double.Parse(str.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
            // Rounding to three places leaves values typed through `dishTextChange` unchanged,
            // since that handler already limits input to two decimals.
            Double rounded = Math.Round(result, 3);
            dishentry.Text = rounded.ToString();

            // Only out-of-range values are recalculated here; in-range values were already written
            // to the calculator and `App.AGC` by the keystroke handler.
            if (rounded > 100)
            {
                agc.dishdiameter = 100;
                App.AGC.dishdiameter = agc.dishdiameter;
                agc.calculate();
                gain.Text = agc.antennagain.ToString("0.0") + " dB";

                dishentry.Text = "100";
            }
            else if (rounded < 0)
            {
                agc.dishdiameter = 0;
                App.AGC.dishdiameter = agc.dishdiameter;
                agc.calculate();
                gain.Text = agc.antennagain.ToString("0.0") + " dB";
            }
            // Re-attaches the validator only after the suffix is appended, so it applies again to
            // the next edit.
            dishentry.Text += " m";
            dishentry.TextChanged += dishTextChange;
        }

        /// <summary>
        /// Validates each keystroke in the diameter entry. A valid number becomes the new diameter;
        /// blank text becomes 0; any other change is reverted to the previous text without
        /// recalculating.
        /// </summary>
        void dishTextChange(Object sender, TextChangedEventArgs e)
        {
            Double result = 0;
            String textchange = e.NewTextValue;
            Classes.DoneEntry numentry = (sender as Classes.DoneEntry);

            // The conditional guards `checkDigit` against blank text, and blank text takes the
            // else branch and sets the value to 0.
            if (!String.IsNullOrWhiteSpace(textchange) ? checkDigit(sender, textchange) : false)
            {
                int decimals = 0;
                // Splitting on a character yields one more piece than the number of times it
                // occurs, so "1,2" gives 2 pieces and `komas` = 1.
                int komas = textchange.Split(new Char[] { ',' }).Length - 1;
                int punkts = textchange.Split(new Char[] { '.' }).Length - 1;
                int minus = numentry.Text.Split(new Char[] { '-' }).Length - 1;

                int koma_punkt = komas + punkts;
                if (koma_punkt > 0)
                {
                    if (punkts > 0) 
                    {
                        // Counts the digits after the separator. For "3.14" the second piece is
                        // "14", so `decimals` is 2; for "3." it is empty, so `decimals` is 0 and
                        // the text is still accepted.
                        decimals = (textchange.Split(new Char[] { '.' })[1]).Length;
                    }

                    else if (komas > 0)
                    {
                        decimals = (textchange.Split(new Char[] { ',' })[1]).Length;
                    }
                }

                // Accepts at most one separator and at most two decimals. For example, "12,34"
                // passes and parses as 12.34 after the comma is replaced with a dot. "1.234" fails
                // on decimals, and "1.2.3" fails on separators.
                if (IsValid(e.NewTextValue) && koma_punkt < 2 && minus < 2 && checkDigit(sender, numentry.Text) && decimals < 3)
                {
                    numentry.Text = e.NewTextValue;
                    result = Double.Parse(textchange.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                }
                else
                {
                    // Reverting raises `TextChanged` again with the old text, which goes through
                    // the same checks; the return keeps the calculator at its last accepted value.
                    numentry.Text = e.OldTextValue;
                    return;
                }

            }
            else
            {
                // Empty or whitespace text counts as a diameter of 0, so the gain label stays
                // current while the field is cleared.
                result = 0;
            }
            // The value is stored both in the working calculator and in `App.AGC` so that it
            // survives leaving the page.
            agc.dishdiameter = result;
            App.AGC.dishdiameter = agc.dishdiameter;
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        /// <summary>
        /// Same cycle as for the diameter, but efficiency is clamped to the range 1–100 and "%" is
        /// appended. Leaving the field empty gives 0, which is raised to 1 and shown as "1%".
        /// </summary>
        void effUnfocusText(Object sender, FocusEventArgs e)
        {
            Double result = 0;
            effentry.TextChanged -= effTextChange;
            string str = effentry.Text;

            if (str != null && str.Length > 5)
            {
                str.Remove(str.Length - 1);
            }

            if (str != null)
            {
                result = Double.Parse(str.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
            Double rounded = Math.Round(result, 3);
            effentry.Text = rounded.ToString();

            if (rounded > 100)
            {
                agc.efficiency = 100;
                App.AGC.efficiency = agc.efficiency;
                agc.calculate();
                gain.Text = agc.antennagain.ToString("0.0") + "dB";

                effentry.Text = "100";
            }
            else if (rounded < 1)
            {
                // Any value below 1, including an empty entry's 0, is stored as 1 both in the
                // calculator and in `App.AGC`, and the entry shows "1".
                agc.efficiency = 1;
                App.AGC.efficiency = agc.efficiency;
                agc.calculate();
                effentry.Text = "1";
                gain.Text = agc.antennagain.ToString("0.0") + "dB";
            }
            effentry.Text += "%";
            effentry.TextChanged += effTextChange;
        }

        /// <summary>
        /// Keystroke validation for efficiency, identical to `dishTextChange` except that the
        /// accepted number goes to `efficiency`.
        /// </summary>
        void effTextChange(Object sender, TextChangedEventArgs e)
        {
            Double result = 0;
            String textchange = e.NewTextValue;
            Classes.DoneEntry numentry = (sender as Classes.DoneEntry);

            if (!String.IsNullOrWhiteSpace(textchange) ? checkDigit(sender, textchange) : false)
            {
                int decimals = 0;
                int komas = textchange.Split(new Char[] { ',' }).Length - 1;
                int punkts = textchange.Split(new Char[] { '.' }).Length - 1;
                int minus = numentry.Text.Split(new Char[] { '-' }).Length - 1;

                int koma_punkt = komas + punkts;
                if (koma_punkt > 0)
                {
                    if (punkts > 0)
                    {
                        decimals = (textchange.Split(new Char[] { '.' })[1]).Length;
                    }

                    else if (komas > 0)
                    {
                        decimals = (textchange.Split(new Char[] { ',' })[1]).Length;
                    }
                }

                if (IsValid(e.NewTextValue) && koma_punkt < 2 && minus < 2 && checkDigit(sender, numentry.Text) && decimals < 3)
                {
                    numentry.Text = e.NewTextValue;
                    result = Double.Parse(textchange.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                }
                else
                {
                    numentry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                result = 0;
            }
            agc.efficiency = result;
            App.AGC.efficiency = agc.efficiency;
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        /// <summary>
        /// Same cycle as the other entries, with frequency clamped to 1–30 GHz. For example, typing
        /// 45 leaves "30 GHz" and recalculates with 30.
        /// </summary>
        void freqUnfocusText(Object sender, FocusEventArgs e)
        {
            Double result = 0;
            freqentry.TextChanged -= freqTextChange;
            string str = freqentry.Text;

            if (str != null && str.Length > 5)
            {
                str.Remove(str.Length - 1);
            }

            if (str != null)
            {
                result = Double.Parse(str.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
            Double rounded = Math.Round(result, 3);
            freqentry.Text = rounded.ToString();

            // Frequencies above 30 are capped at 30 for the calculator, for `App.AGC` and for the
            // entry text.
            if (rounded > 30)
            {
                agc.frequency = 30;
                App.AGC.frequency = agc.frequency;
                agc.calculate();
                gain.Text = agc.antennagain.ToString("0.0") + " dB";

                freqentry.Text = "30";
            }
            else if (rounded < 1)
            {
                agc.frequency = 1;
                App.AGC.frequency = agc.frequency;
                agc.calculate();
                gain.Text = agc.antennagain.ToString("0.0") + " dB";

                freqentry.Text = "1";
            }

            freqentry.Text += " GHz";
            freqentry.TextChanged += freqTextChange;
        }

        /// <summary>
        /// Keystroke validation for frequency, identical to the other two, writing the accepted
        /// number to `frequency`.
        /// </summary>
        void freqTextChange(Object sender, TextChangedEventArgs e)
        {
            Double result = 0;
            String textchange = e.NewTextValue;
            Classes.DoneEntry numentry = (sender as Classes.DoneEntry);

            if (!String.IsNullOrWhiteSpace(textchange) ? checkDigit(sender, textchange) : false)
            {
                int decimals = 0;
                int komas = textchange.Split(new Char[] { ',' }).Length - 1;
                int punkts = textchange.Split(new Char[] { '.' }).Length - 1;
                int minus = numentry.Text.Split(new Char[] { '-' }).Length - 1;

                int koma_punkt = komas + punkts;
                if (koma_punkt > 0)
                {
                    if (punkts > 0)
                    {
                        decimals = (textchange.Split(new Char[] { '.' })[1]).Length;
                    }

                    else if (komas > 0)
                    {
                        decimals = (textchange.Split(new Char[] { ',' })[1]).Length;
                    }
                }

                if (IsValid(e.NewTextValue) && koma_punkt < 2 && minus < 2 && checkDigit(sender, numentry.Text) && decimals < 3)
                {
                    numentry.Text = e.NewTextValue;
                    result = Double.Parse(textchange.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                }
                else
                {
                    numentry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                result = 0;
            }
            agc.frequency = result;
            App.AGC.frequency = agc.frequency;
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        //Processes events for dishslider
        void dishSliderChanged(object sender, ValueChangedEventArgs e)
        {
            Double dishvalue = e.NewValue;
            agc.dishdiameter = Convert.ToInt16(dishvalue);
            dishdia.Text = (dishvalue / 10.0).ToString("0.0") + " m";
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        //Processes events for efficslider
        void effSliderChanged(object sender, ValueChangedEventArgs e)
        {
            // `Convert.ToInt16` rounds to the nearest integer and sends halves to the even value,
            // so a slider value of 60.5 becomes 60 and 61.5 becomes 62.
            Int16 effvalue = Convert.ToInt16(e.NewValue);
            agc.efficiency = effvalue;
            effic.Text = effvalue.ToString() + " %";
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        //Processes events for freqslider
        void freqSliderChanged(object sender, ValueChangedEventArgs e)
        {
            // Dividing by 10 and multiplying by 10 returns the slider value, which is then
            // truncated and divided by 10. For example, 123.7 becomes 123 and then 12.3 GHz.
            Double freqvalue = Math.Truncate(e.NewValue / 10 * 10) / 10;
            freq.Text = freqvalue.ToString() + " GHz";
            agc.frequency = freqvalue;
            agc.calculate();
            gain.Text = agc.antennagain.ToString("0.0") + " dB";
        }

        void pickerEntries()
        {
            for (Int16 i = -900; i < 901; i++)
            {
                string picktext = ((double)i / 10).ToString();
                testpicker.Items.Add(picktext);
            }
        }
        }
}
