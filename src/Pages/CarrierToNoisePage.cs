/*
 * Builds a Xamarin.Forms page where the user enters EIRP, dish diameter, antenna efficiency,
 * system noise figure and bandwidth, and picks a rain condition; each value is fed into one
 * CarrierToNoiseCalc instance and the carrier-to-noise result is shown in a label. The constructor
 * seeds the entries and _cnn from the shared App.CN, App.AGC and App.GlobalParameters objects,
 * runs one calculation, lays out the controls and only then subscribes the event handlers. Each
 * entry has three handlers: Focused clears its text, TextChanged validates every keystroke, stores
 * the number in _cnn, recalculates and refreshes the result, and Unfocused clamps the value to a
 * range and appends a unit suffix. The unfocus handlers unsubscribe TextChanged while they rewrite
 * the text, so the suffix never reaches the keystroke validation. The EIRP and dish diameter
 * handlers also write the typed value back to App.CN and App.AGC.
 */
using System;
using Xamarin.Forms;
using CyneVex.Functions;
using CyneVex.Classes;
using System.Threading.Tasks;

namespace CyneVex.Pages
{
    // ReSharper disable once UnusedMember.Global
    public class CarrierToNoisePage : ContentPage
    {
        /// <summary>
        /// Holds every input of the calculation; every handler writes one field, calls calculate()
        /// and then reads carriertonoise, so calculate() must run after the last write for the
        /// label to be current.
        /// </summary>
        private readonly CarrierToNoiseCalc _cnn = new CarrierToNoiseCalc();
        /// <summary>
        /// Accepts one or more characters that are digits, dots or commas and nothing else, so a
        /// sign, a space or a unit suffix fails the match and an empty string fails too; being
        /// static, one instance serves every page.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex Validator = new System.Text.RegularExpressions.Regex(@"^([0-9.,])+$");
        private readonly Label _eirp = new Label();
        private readonly Label _eirptext = new Label();
        private readonly Label _dishdia = new Label();
        private readonly Label _dishdiatext = new Label();
        private readonly Label _anteff = new Label();
        private readonly Label _antefftext = new Label();
        private readonly Label _antnoisetemp = new Label();
        private readonly Label _antnoisetemptext = new Label();
        private readonly Label _snf = new Label();
        private readonly Label _snftext = new Label();
        private readonly Label _bandwith = new Label();
        private readonly Label _bandwithtext = new Label();
        private readonly Label _carriertonoise = new Label();
        private readonly Label _carriertonoisetext = new Label();
        private readonly Label _distance = new Label();
        private readonly Label _distancetext = new Label();
        private readonly Label _outputlevel = new Label();
        private readonly Label _outputleveltext = new Label();
        private readonly Label _elev = new Label();
        private readonly Label _elevtext = new Label();
        private readonly Label _rainlabel = new Label();
        /// <summary>
        /// Unicode degree sign, appended to the elevation value.
        /// </summary>
        private char deg = '\u00B0';
        /// <summary>
        /// Its four items are added in the constructor in order clear sky, 5, 10 and 50 mm/h, so
        /// SelectedIndex runs from 0 to 3 and is what calcAttenuation and App.CN.index receive.
        /// </summary>
        private readonly Picker _rainpicker = new Picker();
        /// <summary>
        /// DoneEntry is cast from the sender in every TextChanged handler, so these handlers rely
        /// on the sender being a DoneEntry.
        /// </summary>
        private readonly DoneEntry _eirpentry = new DoneEntry();
        private readonly DoneEntry _dishentry = new DoneEntry();
        private readonly DoneEntry _anteffentry = new DoneEntry();
        private readonly DoneEntry _antnoitempentry = new DoneEntry();
        private readonly DoneEntry _snfentry = new DoneEntry();
        private readonly DoneEntry _bwentry = new DoneEntry();
        /// <summary>
        /// Its source depends on the device idiom and it is stretched over the whole absolute
        /// layout behind the frame.
        /// </summary>
        private Image _background = new Image();

        /// <summary>
        /// Opens the tooltip page modally; it is called from the tip icon's tap handler after the
        /// press animation.
        /// </summary>
        async void InfoTap()
        {
            var tppage = new Tooltip.cnttippage();
            await Navigation.PushModalAsync(tppage);
        }
        /// <summary>
        /// Everything is built in code: labels and entries get their text, size and colour, entries
        /// are filled from the App objects, _cnn is loaded and calculated once, the grid is
        /// assembled, and event handlers are attached last.
        /// </summary>
        public CarrierToNoisePage()
        {
            

            Title = "C/N";

            _eirp.Text = "EIRP";
            _eirp.TextColor = Color.Black;
            _eirp.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            _dishdia.Text = "Dish Diameter";
            _dishdia.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _dishdia.TextColor = Color.Black;

            _anteff.Text = "Antenna Efficiency";
            _anteff.TextColor = Color.Black;
            _anteff.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            _antnoisetemp.Text = "Antenna Noise Temp";
            _antnoisetemp.TextColor = Color.Black;
            _antnoisetemp.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            _snf.Text = "System Noise Figure";
            _snf.TextColor = Color.Black;
            _snf.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            _bandwith.Text = "Bandwidth";
            _bandwith.TextColor = Color.Black;
            _bandwith.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            _carriertonoise.Text = "Carrier To Noise";
            _carriertonoise.TextColor = Color.Black;
            _carriertonoise.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));

            _carriertonoisetext.Text = "0";
            _carriertonoisetext.TextColor = Color.Black;
            _carriertonoisetext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));

            // This distance text and the elevation text below are assigned again further down; the
            // assignments near the end of the constructor are the ones that stay visible.
            _distancetext.Text = App.GlobalParameters.satdistance.ToString("0") + " km";
            _distancetext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _distancetext.TextColor = Color.Black;
            _distance.Text = "Distance to satellite";
            _distance.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _distance.TextColor = Color.Black;

            _elev.Text = "Elevation";
            _elev.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _elev.TextColor = Color.Black;
            _elevtext.Text = App.GlobalParameters.elevation + deg.ToString();
            _elevtext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            _elevtext.TextColor = Color.Black;

            _outputlevel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _outputlevel.TextColor = Color.Black;
            _outputlevel.Text = "0 dBm";

            _outputleveltext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _outputleveltext.Text = "Output level";
            _outputleveltext.TextColor = Color.Black;

            _carriertonoise.VerticalOptions = LayoutOptions.Center;
            _carriertonoisetext.VerticalOptions = LayoutOptions.Center;
            _distancetext.VerticalOptions = LayoutOptions.Center;
            _distance.VerticalOptions = LayoutOptions.Center;
            _elevtext.VerticalOptions = LayoutOptions.Center;
            _elev.VerticalOptions = LayoutOptions.Center;
            _outputlevel.VerticalOptions = LayoutOptions.Center;
            _outputleveltext.VerticalOptions = LayoutOptions.Center;

            // These six value labels use the smallest named size; they are written only by the
            // ValueChanged handlers at the end of the class.
            _eirptext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            _dishdiatext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            _antefftext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            _antnoisetemptext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            _snftext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            _bandwithtext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            _rainpicker.BackgroundColor = Color.Transparent;
            _rainpicker.TextColor = Color.Black;
            
            _eirpentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            // Entries start with the stored value plus its unit, e.g. an App.CN.eirp of 52 shows
            // "52 dBW"; FocusText clears that text before the user types, so the suffix is never
            // parsed.
            _eirpentry.Text = App.CN.eirp + " dBW";
            _eirpentry.Placeholder = "   dBW";
            _eirpentry.Keyboard = Keyboard.Numeric;

            _dishentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            _dishentry.Text = App.AGC.dishdiameter + " m";
            _dishentry.Placeholder = "   m";
            _dishentry.Keyboard = Keyboard.Numeric;

            _anteffentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            _anteffentry.Text = App.AGC.efficiency + "%";
            _anteffentry.Placeholder = "   %";
            _anteffentry.Keyboard = Keyboard.Numeric;

            _antnoitempentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            _antnoitempentry.Text = "30 K";
            _antnoitempentry.Placeholder = "   K";
            _antnoitempentry.Keyboard = Keyboard.Numeric;

            _snfentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof (Label));
            // When App.GlobalParameters.snf is non-zero this text is replaced further down with a
            // two-decimal version.
            _snfentry.Text = App.GlobalParameters.snf + " dB";
            _snfentry.Placeholder = "   dB";
            _snfentry.Keyboard = Keyboard.Numeric;

            _bwentry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _bwentry.Text = App.CN.bandwith + " MHz";
            _bwentry.Placeholder = "   MHz";
            _bwentry.Keyboard = Keyboard.Numeric;

            _rainpicker.Items.Add("Clear Sky");
            _rainpicker.Items.Add("Rain 5mm/h");
            _rainpicker.Items.Add("Rain 10mm/h");
            _rainpicker.Items.Add("Rain 50mm/h");
            // Restores the rain condition last chosen on this page, since rainPickerChanged stores
            // the index back into App.CN.index; the SelectedIndexChanged handler is subscribed
            // later, so this assignment does not call calcAttenuation.
            _rainpicker.SelectedIndex = App.CN.index;

 //uitable C/N
            _distancetext.Text = _cnn.distancetosat.ToString("0") + " km";
            _elevtext.Text = _cnn.elevation.ToString("0.00") + deg;
            _cnn.eirp = App.CN.eirp;
            _cnn.dishdiameter = App.AGC.dishdiameter;
            _cnn.antennaefficiency = App.AGC.efficiency;
            // The noise figure is held in _cnn scaled by 10, the same scaling snfTextChange
            // applies; 10 is used when no global value is set, and a global value of 2.5 dB
            // replaces it with 25 and shows "2.50 dB".
            _cnn.systemnoisefigure = 10;
            _cnn.bandwith = App.CN.bandwith;
            if (App.GlobalParameters.snf != 0)
            {
                var calcsnf = App.GlobalParameters.snf;
                _cnn.systemnoisefigure = calcsnf*10;
                _snfentry.Text = calcsnf.ToString("0.00") + " dB";
            }
            if (App.GlobalParameters.satdistance != 0)
            {
                _distancetext.Text = App.GlobalParameters.satdistance.ToString("0");
            }
            // Runs once with the seeded inputs so the result label below starts with a computed
            // value instead of the placeholder "0".
            _cnn.calculate();
 
            //uilabel C/N
            _eirptext.TextColor = Color.Black;
            _dishdiatext.TextColor = Color.Black;
            _antefftext.TextColor = Color.Black;
            _antnoisetemptext.TextColor = Color.Black;
            _snftext.TextColor = Color.Black;
            _bandwithtext.TextColor = Color.Black;
            _dishentry.TextColor = Color.Black;
            _eirpentry.TextColor = Color.Black;
            _anteffentry.TextColor = Color.Black;
            _antnoitempentry.TextColor = Color.Black;
            _snfentry.TextColor = Color.Black;
            _bwentry.TextColor = Color.Black;
            // One decimal place, e.g. a result of 12.34 is shown as "12.3 dB"; every handler below
            // formats the result the same way.
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

            // AspectFill keeps the image ratio and fills the whole area, cropping what overflows.
            _background.Aspect = Aspect.AspectFill;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
 
                _background.Source = ImageSource.FromFile("backgroundportrait");
            }
            else
            {
                _background.Source = ImageSource.FromFile("cynevexb");
            }
            var cyneveximage = new Image
            {
                Source = ImageSource.FromFile("smwlogo.png"),
                WidthRequest = 128,
                HeightRequest = 33
            };

            // The tip icon is the only image given a tap gesture; tapping it opens the tooltip
            // page.
            var tip = new Image
            {
                Source = ImageSource.FromFile("tipicon.png"),
                HeightRequest = 28,
                WidthRequest = 28
            };

            var moreinfo = new Image
            {
                Source = ImageSource.FromFile("tipicon.png"),
                HeightRequest = 24,
                WidthRequest = 24,
                Margin = new Thickness(2,0,6,0)
            };

            var compassroseimg = new Image
            {
                Source = ImageSource.FromFile("compass1.png"),
                Margin = new Thickness(0, 0, 0, 0)
            };

            var compassneedleimg = new Image
            {
                Source = ImageSource.FromFile("compassneedle.png"),
                Margin = new Thickness(0, 0, 0, 0)
            };

            var parabolic = new Image
            {
                Source = ImageSource.FromFile("parabol1.png"),
                Margin = new Thickness(0, 0, 0, 0)
            };

            var elev = new Image
            {
                Source = ImageSource.FromFile("elev.png"),
                Margin = new Thickness(0, 0, 0, 0)
            };

            // Row and column spacing are fixed in device-independent units; the frame's padding
            // adds 4 around the whole grid.
            var grid = new Grid
            {
                RowSpacing= 1,
                ColumnSpacing = 6
            };

            // A translucent panel without shadow that hosts the grid, drawn above the background
            // image.
            var frame = new Frame
            {
                Content = grid,
                BackgroundColor = new Color(192, 192, 192, 0.6),
                HasShadow = false,
                OutlineColor = Color.White,
                Padding = new Thickness(4, 4, 4,4)
            };

            // X and width are proportional and Y is absolute: X 0.5 centres the frame, width is
            // 94.5% of the layout, Y is 44 units from the top, below the 33-unit logo placed at Y
            // 6, and height follows the content.
            AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 44, 0.945, AbsoluteLayout.AutoSize));


            AbsoluteLayout.SetLayoutFlags(grid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(grid, new Rectangle(0, 0, 0.945, AbsoluteLayout.AutoSize));

            // X, width and height are proportional and Y is absolute, so (0,0,1,1) stretches the
            // background over the full layout from its top edge.
            AbsoluteLayout.SetLayoutFlags(_background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(_background, new Rectangle(0, 0, 1, 1));

            AbsoluteLayout.SetLayoutFlags(cyneveximage, AbsoluteLayoutFlags.None);
            // No proportional flags, so the logo sits at 6,6 with a fixed 128×33 size.
            AbsoluteLayout.SetLayoutBounds(cyneveximage, new Rectangle(6, 6, 128, 33));

            AbsoluteLayout.SetLayoutFlags(tip, AbsoluteLayoutFlags.XProportional);
            // Only X is proportional: 0.95 puts the 28-unit icon near the right edge, 9.5 units
            // from the top.
            AbsoluteLayout.SetLayoutBounds(tip, new Rectangle(0.95, 9.5, 28, 28));
            tip.HorizontalOptions = LayoutOptions.End;


            var absolutelayout = new AbsoluteLayout();
            // A 2-unit white rule separating the inputs from the results; its margins add 8 above
            // and 16 below.
            var hr = new BoxView
            {
                Color = Color.White,
                HeightRequest = 2,
                Margin = new Thickness(0, 8, 0, 16)
            };

            // Rows 0 to 7 come in pairs, a 20-unit row for a caption and a 40-unit row for its
            // entry or picker, giving four input pairs.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            // Row 8 is auto-sized to fit the white rule with its margins.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            // Rows 9 to 11 hold the result lines: carrier to noise, elevation and distance.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });

            // Two fixed 120-unit columns alternate with two star columns that share the remaining
            // width equally; each caption and entry spans a fixed and a star column, giving two
            // fields per row.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120)});
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)});

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });




           

            _eirptext.Text = "0 dBW";
            _dishdiatext.Text = "0 cm";

            // Children.Add takes left, right, top, bottom with exclusive ends, so (0,2,0,1) covers
            // columns 0–1 in row 0 and (2,4,0,1) the right half of the same row.
            grid.Children.Add(_eirp, 0, 2, 0, 1);
            _eirp.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_eirpentry,0,2,1,2);
            grid.Children.Add(_dishdia, 2, 4, 0, 1);
            _dishdia.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_dishentry, 2, 4, 1, 2);
            grid.Children.Add(_anteff, 0, 2, 2, 3);
            _anteff.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_anteffentry,0,2,3,4);
            grid.Children.Add(_snf, 2, 4, 2, 3);
            _snf.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_snfentry,2,4,3,4);
            grid.Children.Add(_bandwith, 0, 2, 4, 5);
            _bandwith.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_bwentry,0,2,5,6);
            _rainlabel.Text = "Rain - Applies to the Ku-band";
            _rainlabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            _rainlabel.TextColor = Color.Black;
            // The rain caption spans columns 0 to 2 to fit its longer text, while the picker below
            // takes only column 0.
            grid.Children.Add(_rainlabel, 0, 3, 6, 7);
            _rainlabel.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(_rainpicker,0,1,7,8);
            grid.Children.Add(hr, 0, 4, 8, 9);
            grid.Children.Add(_carriertonoise, 0, 2, 9, 10);
            grid.Children.Add(_carriertonoisetext, 2, 4, 9, 10);
            grid.Children.Add(_elev, 0, 2, 10, 11);
            grid.Children.Add(_elevtext, 2, 4, 10, 11);
            grid.Children.Add(_distance, 0, 2, 11, 12);
            grid.Children.Add(_distancetext, 2, 4, 11, 12);

            // The whole absolute layout goes inside a scroll view so the page can scroll when it
            // is taller than the screen.
            var cnScrollView = new ScrollView();

            // Children added later are drawn above earlier ones, so the background goes first and
            // the logo, tip and frame sit on top of it.
            absolutelayout.Children.Add(_background);
            absolutelayout.Children.Add(cyneveximage);
            absolutelayout.Children.Add(tip);
            absolutelayout.Children.Add(frame);

            cnScrollView.BackgroundColor = Color.Gray;
            cnScrollView.Content = absolutelayout;
            Content = cnScrollView;

            _distancetext.Text = _cnn.distancetosat.ToString("0") + " km";
            // An elevation of 0 in the global parameters is shown as the fixed text "20.75°"; any
            // other value is shown with two decimals.
            if (App.GlobalParameters.elevation == 0)
            {
                _elevtext.Text = "20.75" + deg;
            }
            else
            {
                _elevtext.Text = App.GlobalParameters.elevation.ToString("0.00") + deg;
            }

            // Handlers are attached only after all initial texts and the picker index are set, so
            // those assignments do not run the validation and recalculation handlers.
            _rainpicker.SelectedIndexChanged += rainPickerChanged;
            // Every entry shares FocusText, which empties the field when it gains focus.
            _eirpentry.Focused += FocusText;
            _eirpentry.Unfocused += eirpUnfocusText;
            _eirpentry.TextChanged += eirpTextChange;

            _dishentry.Focused += FocusText;
            _dishentry.Unfocused += dishUnfocusText;
            _dishentry.TextChanged += dishTextChange;

            _anteffentry.Focused += FocusText;
            _anteffentry.Unfocused += anteffUncfocusText;
            _anteffentry.TextChanged += anteffTextChange;

            _antnoitempentry.Focused += FocusText;
            _antnoitempentry.Unfocused += anoisetUnfocusText;
            _antnoitempentry.TextChanged += anoiseTextChange;

            _snfentry.Focused += FocusText;
            _snfentry.Unfocused += snfUnfocusText;
            _snfentry.TextChanged += snfTextChange;

            _bwentry.Focused += FocusText;
            _bwentry.Unfocused += bwUnfocustext;            
            _bwentry.TextChanged += bwentryTextChange;
 
            // Tapping the tip dims it to half opacity for 200 ms as press feedback, then opens the
            // tooltip page.
            var tipClicked = new TapGestureRecognizer();
            tipClicked.Tapped += async (s, e) =>
            {
                tip.Opacity = 0.5;
                await Task.Delay(200);
                tip.Opacity = 1;
                InfoTap();

            };
            tip.GestureRecognizers.Add(tipClicked);

        }




        /// <summary>
        /// Returns false for null or whitespace text; if the first character is not a digit it also
        /// clears the entry, which raises TextChanged again with null text. Typing "." or "," into
        /// an empty field therefore clears it.
        /// </summary>
        private bool checkDigit(object sender, string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }
            if (!char.IsDigit(s[0]))
            {
                ((DoneEntry)sender).Text = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when every character is a digit, dot or comma, e.g. "12,5" passes while "12
        /// dBW" and "" fail.
        /// </summary>
        public static bool IsValid(string str)
        {
            return Validator.IsMatch(str);
        }

        /// <summary>
        /// Setting Text to null raises TextChanged with empty text, so the matching handler stores
        /// 0 in _cnn and recalculates until the user types a new value.
        /// </summary>
        private void FocusText(object sender, FocusEventArgs e)
        {            
            ((Entry)sender).Text = null;
        }

        /// <summary>
        /// Validates each EIRP keystroke: the text must start with a digit, contain only digits,
        /// dots and commas, use at most one separator and at most two decimals. Accepted text is
        /// parsed into _cnn.eirp and App.CN.eirp and the result is recalculated; rejected text is
        /// replaced by the previous text; empty text stores 0.
        /// </summary>
        private void eirpTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                // Split yields one more part than there are separators, e.g. "1.5".Split('.')
                // gives two parts, so the count is 1.
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                // Dots and commas count together, so "1.2,3" has two separators and is rejected
                // just like "1.2.3".
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        // Measures the part after the first dot, e.g. "3.14" gives 2 and is kept
                        // while "3.141" gives 3 and fails the decimalplaces < 3 check.
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    // Commas become dots and the invariant culture is used, so "1,5" and "1.5"
                    // both parse to 1.5 whatever the device language; AllowDecimalPoint permits no
                    // sign or thousands separator, which the regex has already ruled out.
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    // Restoring the old text raises TextChanged again, so the previous text runs
                    // through this handler a second time and is stored and recalculated again.
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                // Empty or non-digit-leading text still reaches the calculation, as 0.
                value = 0;
            }
            _cnn.eirp = value;
            // The typed EIRP is also stored in the shared App.CN object, which the constructor
            // reads when the page is built again.
            App.CN.eirp = _cnn.eirp;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            
        }
 
        /// <summary>
        /// Runs when the EIRP entry loses focus: TextChanged is detached so the rewrites below skip
        /// validation, the text is parsed, values above 70 are capped at 70 and values below 0 set
        /// to 1, the result is refreshed, " dBW" is appended and the handler is reattached.
        /// </summary>
        void eirpUnfocusText(object sender, EventArgs e)
        {
            double value = 0;
            _eirpentry.TextChanged -= eirpTextChange;

            var entryText = _eirpentry.Text;
            if (entryText != null && entryText.Length > 0) { entryText.Remove(entryText.Length - 1); }

            // An empty field leaves value at 0.
            if (!string.IsNullOrEmpty(entryText))
                value = Double.Parse(entryText.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

            Math.Round(value, 3);
            
            // In-range values were already stored in _cnn and App.CN by eirpTextChange as they
            // were typed, so only the clamped cases write them here.
            if (value > 70)
            {
                _eirpentry.Text = "70";
                _cnn.eirp = 70;
                App.CN.eirp = _cnn.eirp;
            }
            else if (value < 0)
            {
                _eirpentry.Text = "1";
                _cnn.eirp = 1;
                App.CN.eirp = _cnn.eirp;
            }
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            // Appending the unit while TextChanged is detached matters: with the handler attached,
            // "70 dBW" would fail IsValid and be replaced by the previous text.
            _eirpentry.Text += " dBW";
            // Reattaching at the end restores keystroke validation for the next edit.
            _eirpentry.TextChanged += eirpTextChange;

        }
        /// <summary>
        /// Same keystroke rules as eirpTextChange; an accepted value goes to _cnn.dishdiameter and
        /// App.AGC.dishdiameter, e.g. typing "1,2" stores 1.2.
        /// </summary>
        private void dishTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                value = 0;
            }
            _cnn.dishdiameter = value;
            App.AGC.dishdiameter = _cnn.dishdiameter;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

        }
        /// <summary>
        /// On leaving the dish field the value is parsed with the handler detached, capped at 100
        /// and raised to 0 if negative, then " m" is appended; in-range values were already stored
        /// while typing.
        /// </summary>
        void dishUnfocusText(object sender, EventArgs e)
        {
            double value = 0;
            _dishentry.TextChanged -= dishTextChange;

            var entryText = _dishentry.Text;
            if (entryText != null && entryText.Length > 5) { entryText.Remove(entryText.Length - 1); }

            if (!string.IsNullOrEmpty(entryText))
                value = Double.Parse(entryText.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

            Math.Round(value, 3);
            
            // The cap writes _cnn only; App.AGC keeps the last value stored by dishTextChange.
            if (value > 100)
            {
                _dishentry.Text = "100";
                value = 100;
                _cnn.dishdiameter = 100;
            }
            else if (value < 0)
            {
                _dishentry.Text = "0";
                value = 0;
                _cnn.dishdiameter = 0;
            }
            
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            _dishentry.Text += " m";
            _dishentry.TextChanged += dishTextChange;

        }

        /// <summary>
        /// On leaving the efficiency field the text is rewritten as the rounded number, clamped to
        /// 1..100 in both the entry and _cnn, then "%" is appended, e.g. "0.5" becomes "1%" and
        /// _cnn.antennaefficiency becomes 1.
        /// </summary>
        void anteffUncfocusText(object sender, EventArgs e)
        {
            double value = 0;
            _anteffentry.TextChanged -= anteffTextChange;
            
            var entryText = _anteffentry.Text;
            if (entryText != null && entryText.Length > 5) { entryText.Remove(entryText.Length - 1); }

            if (!string.IsNullOrEmpty(entryText))
                value = Double.Parse(entryText.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

            // Math.Round to 3 places; the keystroke rules already allow at most two decimals.
            var roundedvalue = Math.Round(value, 3);
            if (entryText != null && entryText.Length > 5) { entryText.Remove(entryText.Length - 1); }
            _anteffentry.Text = roundedvalue.ToString();
            if (roundedvalue > 100)
            {
                _anteffentry.Text = "100";
                roundedvalue = 500;
                _cnn.antennaefficiency = 100;
            }
            else if (roundedvalue < 1)
            {
                _anteffentry.Text = "1";
                roundedvalue = 1;
                _cnn.antennaefficiency = 1;
            }


            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            _anteffentry.Text += "%";
            _anteffentry.TextChanged += anteffTextChange;

        }
        /// <summary>
        /// Same keystroke rules as eirpTextChange; the parsed value, e.g. 65 for "65", goes only
        /// into _cnn.antennaefficiency and is not written back to App.AGC.
        /// </summary>
        void anteffTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                value = 0;
            }
            _cnn.antennaefficiency = value; 
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

        }

        /// <summary>
        /// On leaving the noise-temperature field the text is parsed and rounded to 3 places,
        /// rewritten, clamped to 0..100 in both the entry and _cnn, and given the " K" suffix, all
        /// while the TextChanged handler is detached.
        /// </summary>
        void anoisetUnfocusText(object sender, EventArgs e)
        {
            _antnoitempentry.TextChanged -= anoiseTextChange;
            var s = _antnoitempentry.Text;

            if (s != null && s.Length > 5) { s.Remove(s.Length - 1); }
            // An empty field gives 0; otherwise the text is parsed the same invariant way as the
            // keystroke handlers.
            var value = string.IsNullOrEmpty(s) ? 0 : Math.Round(Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture), 3);
            _antnoitempentry.Text = value.ToString();
            if (value > 100)
            {
                _antnoitempentry.Text = "100";
                value = 100;
                _cnn.antennanoisetemp = 100;
            }
            else if (value < 0)
            {
                _antnoitempentry.Text = "0";
                value = 0;
                _cnn.antennanoisetemp = 0;
            }
            _antnoitempentry.Text += " K";

            _antnoitempentry.TextChanged += anoiseTextChange;
        }
        /// <summary>
        /// Same keystroke rules as eirpTextChange; the value is stored in _cnn.antennanoisetemp and
        /// the result is recalculated at once.
        /// </summary>
        void anoiseTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                value = 0;
            }
            _cnn.antennanoisetemp = value;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

        }

        /// <summary>
        /// On leaving the noise-figure field the text is rounded, clamped to 0.1..100 dB and given
        /// " dB"; the clamped values are stored with the ×10 scaling, so 100 dB becomes 1000 and
        /// 0.1 dB becomes 1 in _cnn.systemnoisefigure.
        /// </summary>
        void snfUnfocusText(object sender, EventArgs e)
        {
            double value = 0;
            _snfentry.TextChanged -= snfTextChange;
            
            var entryText = _snfentry.Text;
            if (entryText != null && entryText.Length > 5) { entryText.Remove(entryText.Length - 1); }

            if (!string.IsNullOrEmpty(entryText))
                value = Double.Parse(entryText.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

            var roundedvalue = Math.Round(value, 3);
            _snfentry.Text = roundedvalue.ToString();
            if (roundedvalue > 100)
            {
                _snfentry.Text = "100";
                roundedvalue = 100;
                _cnn.systemnoisefigure = 1000;
            }
            else if (roundedvalue < 0.1)
            {
                _snfentry.Text = "0.1";
                roundedvalue = 0.1;
                _cnn.systemnoisefigure = 1;
            }

            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            _snfentry.Text += " dB";
            _snfentry.TextChanged += snfTextChange;
        }
        /// <summary>
        /// Same keystroke rules as eirpTextChange, but the accepted value is multiplied by 10
        /// before it is stored, e.g. "2.5" dB becomes 25, the scaling the constructor also uses.
        /// </summary>
        void snfTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture) * 10;
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                value = 0;
            }
            _cnn.systemnoisefigure = value; 
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

        }

        /// <summary>
        /// Same keystroke rules as eirpTextChange; the bandwidth in MHz goes only into
        /// _cnn.bandwith, not App.CN, e.g. "36" stores 36.
        /// </summary>
        private void bwentryTextChange(object sender, TextChangedEventArgs e)
        {
            double value = 0;
            var s = e.NewTextValue;
            var entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int decimalplaces = 0;
                var comaCounter = s.Split(',').Length - 1;
                var dotCounter = s.Split('.').Length - 1;
                var minusCounter = entry.Text.Split('-').Length - 1;
                var splitterCount = comaCounter + dotCounter;

                if (splitterCount > 0) //Check Decimalplaces on entry, max 2 decemalplaces is allowed.
                {
                    if (dotCounter > 0)
                    {
                        decimalplaces = s.Split('.')[1].Length;
                    }
                    else if (comaCounter > 0)
                    {
                        decimalplaces = s.Split(',')[1].Length;
                    }
                }

                if (IsValid(e.NewTextValue) && splitterCount < 2 && minusCounter < 2 && checkDigit(sender, entry.Text) && decimalplaces < 3)
                {
                    entry.Text = e.NewTextValue;
                    value = Double.Parse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                value = 0;
            }
            _cnn.bandwith = value;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }

        /// <summary>
        /// On leaving the bandwidth field the text is rounded, clamped to 1..100 MHz in both the
        /// entry and _cnn, recalculated and given " MHz", with TextChanged detached during the
        /// rewrites.
        /// </summary>
        void bwUnfocustext(object sender, EventArgs e)
        {
            double value = 0;
            _bwentry.TextChanged -= bwentryTextChange;

            var entryText = _bwentry.Text;
            if (entryText != null && entryText.Length > 5) { entryText.Remove(entryText.Length - 1); }

            if (!string.IsNullOrEmpty(entryText))
                value = Double.Parse(entryText.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

            var roundedvalue = Math.Round(value, 3);
            _bwentry.Text = roundedvalue.ToString();
            
            if (roundedvalue > 100)
            {
                _bwentry.Text = "100";
                roundedvalue = 100;
                _cnn.bandwith = 100;
            }
            else if (roundedvalue < 1)
            {
                _bwentry.Text = "1";
                roundedvalue = 1;
                _cnn.bandwith = 1;
            }

            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            _bwentry.Text += " MHz";
            _bwentry.TextChanged += bwentryTextChange;

        }
        /// <summary>
        /// Passes the picker index (0 clear sky up to 3 for 50 mm/h) to calcAttenuation before
        /// calculate(), so the new rain setting is included in the result; the index is also saved
        /// in App.CN.index for the next time the page is built.
        /// </summary>
        private void rainPickerChanged(object sender, EventArgs e)
        {
            var a = sender as Picker;
            _cnn.calcAttenuation(a.SelectedIndex);
            App.CN.index = a.SelectedIndex;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
            
        }

        /// <summary>
        /// Each ValueChanged handler below converts the new value with Convert.ToInt16, which
        /// rounds to the nearest integer with ties to even (12.5 gives 12, 13.5 gives 14), shows it
        /// in a small label, stores it in _cnn and recalculates.
        /// </summary>
        private void eirpChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _eirptext.Text = newvalue.ToString();
            _cnn.eirp = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }

        /// <summary>
        /// Stores the rounded value in _cnn.dishdiameter and shows it in _dishdiatext.
        /// </summary>
        private void diameterChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _dishdiatext.Text = newvalue.ToString();
            _cnn.dishdiameter = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";

        }

        /// <summary>
        /// Stores the rounded value in _cnn.antennaefficiency and shows it in _antefftext.
        /// </summary>
        private void antEffChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _antefftext.Text = newvalue.ToString();
            _cnn.antennaefficiency = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }
        /// <summary>
        /// Stores the rounded value in _cnn.antennanoisetemp and shows it in _antnoisetemptext.
        /// </summary>
        private void antNoiseTempChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _antnoisetemptext.Text = newvalue.ToString();
            _cnn.antennanoisetemp = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }
        /// <summary>
        /// Stores the rounded value directly in _cnn.systemnoisefigure, without the ×10 scaling
        /// used by snfTextChange.
        /// </summary>
        private void snfChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _snftext.Text = newvalue.ToString();
            _cnn.systemnoisefigure = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }
        /// <summary>
        /// Stores the rounded value in _cnn.bandwith and shows it in _bandwithtext.
        /// </summary>
        private void bandwidthChanged(object sender, ValueChangedEventArgs e)
        {
            var newvalue = Convert.ToInt16(e.NewValue);
            _bandwithtext.Text = newvalue.ToString();
            _cnn.bandwith = newvalue;
            _cnn.calculate();
            _carriertonoisetext.Text = _cnn.carriertonoise.ToString("0.0") + " dB";
        }
    }
}
