/*
 * Builds an antenna alignment screen where latitude, longitude and satellite-position entries feed
 * an AntAlignCalc, whose elevation, azimuth, polarization and distance results are shown in labels
 * below them. Starting values come from App.AntAlign, falling back to 60, 15 and 1, and the
 * unfocus handlers write accepted edits back there. Each keystroke passes through a TextChanged
 * filter that only decides what text an entry may hold; parsing, clamping and recalculation happen
 * when the entry loses focus. A shared skipEvent flag keeps the filters from re-filtering text the
 * code writes itself. The userdefined flag decides whether a device location fix, requested
 * through IThisLocation, may overwrite the entries.
 */
using System;

using Xamarin.Forms;
using CyneVex.Functions;
using System.Threading.Tasks;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CyneVex.Pages
{
    /// <summary>
    /// Builds its whole view tree in the constructor and keeps every control in a field, so the
    /// focus, text and location handlers can read and rewrite them after construction.
    /// </summary>
    class AntAlignPage : ContentPage
    {
        /// <summary>
        /// Platform location service, fetched through DependencyService in LocationUpdate; null
        /// until the first call.
        /// </summary>
        IThisLocation loc;
        /// <summary>
        /// Holds the current latitude, longitude, satpos and satdistance inputs; every handler sets
        /// inputs, calls calculate() and then reads elevation, azimuth, polarizaton and satdistance
        /// back out of it.
        /// </summary>
        AntAlignCalc antalign = new AntAlignCalc();
        Label lat = new Label();
        Label lon = new Label();
        Label satpos = new Label();
        /// <summary>
        /// Degree sign appended to every displayed angle; FocusText blanks the entry, so typed text
        /// never contains it.
        /// </summary>
        char deg = '°';
         /// <summary>
         /// Set to true around programmatic writes to an entry's Text so the three TextChanged
         /// handlers return at once instead of filtering the code's own output; FocusText sets it
         /// false after blanking an entry, so typed text is filtered.
         /// </summary>
         bool skipEvent;
        Label lattext = new Label(); 
        Label lontext = new Label();
        Label satpostext = new Label();
        Label az = new Label();
        Label aztext = new Label();
        Label pol = new Label();
        Label poltext = new Label();
        Label el = new Label();
        Label eltext = new Label();
        /// <summary>
        /// Last location fix, rounded to two decimals by the locationSet handler; both stay 0 until
        /// a fix arrives, and OnAlertYesNoClicked copies them into the calculator.
        /// </summary>
        double latitude;
        double longitude;
        /// <summary>
        /// Becomes true once the user focuses any entry, and while true incoming location fixes are
        /// ignored so they cannot overwrite typed values; accepting the location prompt sets it
        /// false again.
        /// </summary>
        bool userdefined;
        Label satdistance = new Label();
        Label satdistancetext = new Label();
        /// <summary>
        /// The shared focus and text handlers cast their sender to this CustomEntry type before
        /// reading or writing Text.
        /// </summary>
        Classes.CustomEntry latEntry = new Classes.CustomEntry();
        Classes.CustomEntry lonEntry = new Classes.CustomEntry();
        Classes.CustomEntry satposentry = new Classes.CustomEntry();
        Image background = new Image();
        /// <summary>
        /// Matches any number of leading minus signs followed by one or more digits, commas or
        /// points, e.g. "-12,5" or "3."; a lone "-" fails because at least one digit, comma or
        /// point is needed, which is why the text handlers treat it separately.
        /// </summary>
        static readonly Regex Validator = new Regex("^-*[0-9,\\.]+$");
        public AntAlignPage()
        {

            Title = "Antenna Alignment";
            lattext.Text = "Latitude";
            lattext.TextColor = Color.Black;
            lattext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            lontext.Text = "Longitude";
            lontext.TextColor = Color.Black;
            lontext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            satpostext.Text = "Satellite position   neg = West  pos = East";
            satpostext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            satpostext.TextColor = Color.Black;
            aztext.Text = "Azimuth angle";
            aztext.TextColor = Color.Black;
            aztext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            poltext.Text = "Polarization angle";
            poltext.TextColor = Color.Black;
            poltext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            eltext.Text = "Elevation angle";
            eltext.TextColor = Color.Black;
            eltext.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            // Defaults used when App.AntAlign holds no stored value; the checks below overwrite
            // them when it does.
            antalign.latitude = 60;
            antalign.longitude = 15;
            antalign.satpos = 1;
            satdistancetext.Text = "Distance to satellite: ";
           satdistancetext.TextColor = Color.Black;
            satdistancetext.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));


            satdistance.TextColor = Color.Black;
            satdistance.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            
            
            lat.TextColor = Color.Black;
            lat.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            lon.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            lon.TextColor = Color.Black;
            satpos.TextColor = Color.Black;

            // Wraps the initial latitude and longitude writes in the same guard the text handlers
            // check.
            skipEvent = true;
            // App.AntAlign.lat and lng are nullable, and null means no stored position, so the
            // entry shows the 60 or 15 default and the calculator gets the same number. A stored
            // value is shown with its default ToString plus the degree sign, e.g. 59.33 reads
            // "59.33°".
            if (App.AntAlign.lat == null)
            {
                
                latEntry.Text = "60" + deg;
            }
            else
            {
                latEntry.Text = (App.AntAlign.lat.ToString()) + deg;

            }
            if (App.AntAlign.lat != null)
            {
                antalign.latitude = (double)App.AntAlign.lat;

            }
            else
                antalign.latitude = 60;


            if (App.AntAlign.lng == null)
            {
                lonEntry.Text = "15" + deg;
            }
            else
            {
                lonEntry.Text = (App.AntAlign.lng.ToString()) + deg;
            }
            if (App.AntAlign.lng != null)
            {
                antalign.longitude = (double)App.AntAlign.lng;

            }
            else
                antalign.longitude = 15;
            skipEvent = false;

            
            az.TextColor = Color.Black;
            pol.TextColor = Color.Black;
            el.TextColor = Color.Black;
            // The entry shows the magnitude with WEST for negative positions and EAST otherwise,
            // e.g. a stored -0.8 reads "0.8° WEST" and a stored 0 reads "0° EAST"; the calculator
            // keeps the signed value.
            if (App.AntAlign.satpos == null)
            {
                
                
                satposentry.Text = "1" + deg + " EAST";
            }
            else
            {
                satposentry.Text = Math.Abs((double)App.AntAlign.satpos).ToString() + deg + (App.AntAlign.satpos < 0 ? " WEST" : " EAST");
            }



            if (App.AntAlign.satpos != null)
            {
                antalign.satpos = (double)App.AntAlign.satpos;

            }
            else
            { antalign.satpos = 1; }

           

            // A nonzero global satdistance is reused and shown rounded to whole km. Zero counts as
            // unset, and the fallback 39560 is written to both the global and the calculator, so
            // the global no longer reads zero.
            if (App.GlobalParameters.satdistance != 0)
            {
                antalign.satdistance = App.GlobalParameters.satdistance;
                satdistance.Text = antalign.satdistance.ToString("0") + " km";
            }
            else { App.GlobalParameters.satdistance = 39560; antalign.satdistance = 39560; }

            background.Aspect = Aspect.AspectFill;

            // Tablets get a separate background image; AspectFill and the full-page bounds set
            // below make it cover the layout.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                background.Source = ImageSource.FromFile("backgroundportrait");
            }
            else background.Source = ImageSource.FromFile("cynevexb");


            var image = new Image
            {
                Source = ImageSource.FromFile("smwlogo.png"),
                WidthRequest = 128,
                HeightRequest = 33
            };
            var tip = new Image
            {
                Source = ImageSource.FromFile("tipicon.png"),
                HeightRequest = 28,
                WidthRequest = 28,

            };
            var compass = new Image
            {
                
                
                Source = ImageSource.FromFile("compass"),
                Margin = new Thickness(0, 0, 0, 0)
            };
            var antenna = new Image
            {

                Source = ImageSource.FromFile("parabol"),
                Margin = new Thickness(0, 0, 0, 0)
            };
            var elev = new Image
            {

                Source = ImageSource.FromFile("elev4"),
                Margin = new Thickness(0, 0, 0, 0)
            };
            var gpsbutton = new Image
            {
               

                Source = ImageSource.FromFile("gps1.png"),
                Margin = new Thickness(0, 0, 0, 10),
                HeightRequest = 36,
                WidthRequest = 36
            };
            var gpsbutton2 = new Image
            {


                Source = ImageSource.FromFile("gps2.png"),
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 36,
                WidthRequest = 36
            };

            var absoluteLayout = new AbsoluteLayout();
            var seperator1 = new BoxView()
            { Color = Color.White,
            HeightRequest = 1,
            Margin = new Thickness(0,2,0,2)};
            var seperator2 = new BoxView()
            { Color = Color.White,
                HeightRequest = 1,
                Margin = new Thickness(0, 2, 0, 2)
            };

            var seperator3 = new BoxView()
            { Color = Color.White,
                HeightRequest = 1,
                Margin = new Thickness(0, 2, 0, 2)
            };
            var seperator4 = new BoxView()
            { Color = Color.White,
                HeightRequest = 1,
                Margin = new Thickness(0, 2, 0, 2)
            };
            var ordspac = new BoxView()
            {Color = Color.Green,
                HeightRequest = 20,
                Margin = new Thickness(0,0, 0, 0)
            };
            var grid = new Grid()
              
            {
                RowSpacing = 1,
                ColumnSpacing = 4
            };
            // Height of the two entry rows, 50 by default and 40 on iOS.
            int rowspacing = 50;
            if (Device.OS == TargetPlatform.iOS)
            {
                rowspacing = 40;
            }
            // Fifteen rows grouped as caption (18), content and thin separator: 0-1 latitude and
            // longitude, 2 separator, 3-4 satellite position, 5 separator, 6-7 azimuth with
            // compass, 8 separator, 9-10 polarization, 11 separator, 12-13 elevation, 14 satellite
            // distance. The child placements below use these indices, so adding a row means
            // shifting every later index.
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(18) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(rowspacing) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(7) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(18) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(rowspacing) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(6) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(18) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(64) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(6) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(18) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(64) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(6) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(18) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(64) });
            grid.RowDefinitions.Add(new RowDefinition
            { Height = new GridLength(20) });

            // Two 120-unit columns for the latitude and longitude entries and a 24-unit column
            // used by the spans of the GPS icon and the value labels.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });

            


            satpos.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            

            lattext.Margin = new Thickness(0, 0, 0, 0);
            lontext.Margin = new Thickness(0, 0, 0, 0);
            lat.Margin = new Thickness(0, 0, 0, 0);
            lon.Margin = new Thickness(0, 0, 0, 0);
            satpostext.Margin = new Thickness(0, 0, 0, 0);
             satpos.Margin = new Thickness(0,0,0,0);
            
            



            compass.HorizontalOptions = LayoutOptions.Start;
            antenna.HorizontalOptions = LayoutOptions.Start;
            elev.HorizontalOptions = LayoutOptions.Start;
            gpsbutton.HorizontalOptions = LayoutOptions.End;
            gpsbutton.VerticalOptions = LayoutOptions.Center;
            // With four numbers, Children.Add takes left, right, top and bottom, where the right
            // and bottom ends are exclusive, so (0, 1, 0, 1) is one cell and (0, 4, 2, 3) spans
            // columns 0 to 3 of row 2; the two-number form takes column, then row.
            grid.Children.Add(lattext, 0, 1, 0, 1);
            grid.Children.Add(lontext, 1, 2, 0, 1);
            grid.Children.Add(latEntry, 0, 1);

            grid.Children.Add(lonEntry, 1, 1);

            // The GPS icon spans columns 2 and 3 of the entry row and is right-aligned beside the
            // longitude entry.
            grid.Children.Add(gpsbutton, 2, 4, 1, 2);
            grid.Children.Add(seperator1, 0, 4,2,3);
            grid.Children.Add(satpostext, 0, 4, 3, 4);

            grid.Children.Add(satposentry, 0, 1, 4, 5);
            grid.Children.Add(seperator2, 0, 4, 5, 6);




            grid.Children.Add(aztext, 0,6);

            az.VerticalOptions = LayoutOptions.Center;
            az.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            grid.Children.Add(compass, 0, 7);


            // The azimuth value spans rows 6 to 8 in columns 1 to 3 and is centered vertically, so
            // the number sits beside the compass image; pol and el repeat this pattern three rows
            // further down each.
            grid.Children.Add(az, 1, 4, 6, 9);
            grid.Children.Add(seperator3,0,4,8,9);
            grid.Children.Add(poltext, 0, 2, 9, 10);
            grid.Children.Add(antenna, 0, 10);

            grid.Children.Add(pol, 1, 4, 9, 12);
            pol.VerticalOptions = LayoutOptions.Center;
            pol.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            satdistance.HorizontalOptions = LayoutOptions.Start;
            el.VerticalOptions = LayoutOptions.Center;
            
            grid.Children.Add(seperator4,0,4,11,12);
            grid.Children.Add(eltext, 0, 12);
            grid.Children.Add(elev, 0, 13);
            grid.Children.Add(el,  1, 4, 12, 15);
            grid.Children.Add(satdistancetext, 0, 2, 14, 15);
            grid.Children.Add(satdistance, 1, 3, 14, 15);
            

            var frame = new Frame()
            {
                Content = grid,
                BackgroundColor = new Color(192, 192, 192, 0.6),
                HasShadow = false,
                OutlineColor = Color.White,
                Padding = new Thickness(4, 4, 4, 4)
            };

            el.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            // XProportional and WidthProportional make x 0.5 center the frame and width 0.945 take
            // 94.5% of the page width. The y of 44 stays absolute to leave room for the logo and
            // tip icon, and the height follows the content.
            AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 44, .945, AbsoluteLayout.AutoSize));

            AbsoluteLayout.SetLayoutFlags(grid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(grid, new Rectangle(0, 0, .94, AbsoluteLayout.AutoSize));

            


            // Bounds (0, 0, 1, 1) with SizeProportional make the background cover the whole
            // layout.
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));

            // The logo sits at fixed device units (6, 6), while the tip icon's proportional x of
            // 0.95 keeps it near the right edge at any width.
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(6, 6, 128, 33));

            AbsoluteLayout.SetLayoutFlags(tip, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(tip, new Rectangle(0.95, 9.5, 28, 28));
              tip.HorizontalOptions=LayoutOptions.Center;
            lattext.VerticalOptions = LayoutOptions.End;
            lontext.VerticalOptions = LayoutOptions.End;

            
            // Wrapping the absolute layout in a ScrollView keeps the frame reachable on screens
            // shorter than its content.
            var scroll = new ScrollView();
            scroll.BackgroundColor = Color.Gray;
            absoluteLayout.Children.Add(background);
            absoluteLayout.Children.Add(image);
            absoluteLayout.Children.Add(tip);
           
            absoluteLayout.Children.Add(frame);
            scroll.Content = absoluteLayout;
            Content = scroll;


            latEntry.Placeholder = "   deg";
            lonEntry.Placeholder = "   deg";
            satposentry.Placeholder = "   deg";
            

            // Each entry is blanked on focus, filtered on every keystroke and parsed, clamped and
            // applied on unfocus; satposentry gets the same three stages further down.
            latEntry.Focused += FocusText;
            latEntry.TextChanged += latTextChanged;
            latEntry.Unfocused += unfocusLatTextChanged;
          


            lonEntry.Focused += FocusText;
            lonEntry.TextChanged += lonTextChanged;
            lonEntry.Unfocused += unfocusLonTextChanged;





            // Both icon taps dim the image to half opacity for 200 ms as press feedback before
            // acting; awaiting Task.Delay keeps the UI responsive meanwhile.
            var tapGestures = new TapGestureRecognizer();
            tapGestures.Tapped += async (object sender, EventArgs e) =>
            {

                gpsbutton.Opacity = 0.5;
                await Task.Delay(200);
                gpsbutton.Opacity = 1;

                OnAlertYesNoClicked();
            };
            gpsbutton.GestureRecognizers.Add(tapGestures);


            var tapTooltip = new TapGestureRecognizer();
            tapTooltip.Tapped += async (s, e) =>
            {

                
                tip.Opacity = 0.5;
                await Task.Delay(200);
                tip.Opacity = 1;

               infoTap();


            };
            tip.GestureRecognizers.Add(tapTooltip);

           
          
           
            // First calculation from the starting inputs. Azimuth is shown with two decimals, e.g.
            // 123.456 becomes "123.46°", elevation and polarization use the default ToString, and
            // distance is rounded to whole km.
            antalign.calculate();
            el.Text = antalign.elevation.ToString() + deg;
            

            az.Text = antalign.azimuth.ToString("0.00") + deg;
            

            pol.Text = antalign.polarizaton.ToString() + deg;
            satdistance.Text = antalign.satdistance.ToString("0") + " km";
            
            // satposentry's handlers are attached only after its initial text is set, so that text
            // never passes through the filter.
            satposentry.Focused += FocusText;
            satposentry.Unfocused += unfocusSatpos;
            satposentry.TextChanged += satPosTextChanged;

            // A location fix is requested automatically only when neither latitude nor longitude
            // is stored; a stored manual position is kept without asking.
            if (App.AntAlign.lat == null && App.AntAlign.lng == null)
            {
                LocationUpdate();
            }

        }

        /// <summary>
        /// Opens the tooltip page modally on top of this page.
        /// </summary>
        async private void infoTap()
        {
            
            var page = new Tooltip.antaltippage();
            await Navigation.PushModalAsync(page);
        }
        /// <summary>
        /// Asks before using the device location. On Yes it clears userdefined so fixes are
        /// accepted again, starts a location request and drops the stored App.AntAlign position. It
        /// then recalculates at once from the latitude and longitude fields as they stand when
        /// LocationUpdate returns; the locationSet handler refreshes the display again whenever the
        /// service raises a fix.
        /// </summary>
        async void OnAlertYesNoClicked()
        {
            bool answer = await DisplayAlert("Alert", "Allow application to obtain your location?", "Yes", "No");
            if (answer == true)
            {
                userdefined = false;
                LocationUpdate();
                App.AntAlign.lat = null;
                App.AntAlign.lng = null;
                antalign.latitude = latitude;
                antalign.longitude = longitude;
                antalign.calculate();
                el.Text = antalign.elevation.ToString() + deg;
                az.Text = antalign.azimuth.ToString() + deg;
                pol.Text = antalign.polarizaton.ToString() + deg;
                // Guards the entry writes so the text handlers do not filter the degree-suffixed
                // values.
                skipEvent = true;
                latEntry.Text = latitude.ToString() + deg;
                lonEntry.Text = longitude.ToString() + deg;
                satdistance.Text = antalign.satdistance.ToString("0") + " km";
                
            }
            
        }

        /// <summary>
        /// Any focus marks the values as user-entered, which stops later location fixes from
        /// overwriting them. The entry is blanked under the skipEvent guard, so the old text with
        /// its degree sign and possible WEST or EAST is not filtered and the user starts from
        /// empty; leaving without typing lets the unfocus handler restore the previous value.
        /// </summary>
        void FocusText(object sender, FocusEventArgs e)
        {
            userdefined = true;
            Classes.CustomEntry t = sender as Classes.CustomEntry;
            skipEvent = true;
            t.Text = null;
            skipEvent = false;
            




        }

        bool checkDigit(object sender, string s)
        {
            if (!string.IsNullOrWhiteSpace(s) )
            {


             
               
                if(!Char.IsDigit(s[0]))
                { (sender as Classes.CustomEntry).Text = null;
                    return false;
                }
                return true;
            }
            else
                
                return false;

            
        }

        /// <summary>
        /// Tests only the allowed character pattern; the number of separators and decimals is
        /// checked by the text handlers.
        /// </summary>
        public static bool IsValid(string str)
        {
            return Validator.IsMatch(str);
        }

        /// <summary>
        /// Keystroke filter for the satellite entry that decides only what text the entry may hold;
        /// unfocusSatpos applies the value. It has no lone-comma check, so "," passes the pattern
        /// with zero decimals and is rewritten as ".".
        /// </summary>
        void satPosTextChanged(object sender, TextChangedEventArgs e)
        {
            if (skipEvent == true) //this is the key point - don't do reentrance when skipEvent==true
                return;
            
            string newValue = e.NewTextValue;
            
            Classes.CustomEntry t = sender as Classes.CustomEntry;





            if (!string.IsNullOrWhiteSpace(newValue) && IsValid(newValue))
            {
                double decimals = 0;
                // Split yields one more piece than there are separators, so Length - 1 counts
                // them; e.g. "1,2,3" gives comma = 2.
                int comma = newValue.Split(',').Length - 1;
                int point = newValue.Split('.').Length - 1;
                int commapoint = point + comma;
                // More than one comma or more than one point restores the previous text, and the
                // checks below then run on that restored value.
                if (comma > 1 || point > 1)
                {
                    newValue = e.OldTextValue;
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;
                }
                // decimals is the length of the part after the separator, e.g. "12.345" gives 3;
                // with no separator it stays 0.
                if (comma + point > 0)
                {
                    if (point > 0)
                    {
                        decimals = newValue.Split('.')[1].Length;
                    }
                    else if (comma > 0)
                    {
                        decimals = newValue.Split(',')[1].Length;
                    }
                }

                // Accepted text has at most one separator and fewer than three decimals, and any
                // comma becomes a point so the InvariantCulture parse on unfocus reads it. For
                // example, "12,3" is written back as "12.3", while "12,345" or "1.2,3" go to the
                // else branch and the previous text is restored.
                if (decimals < 3 && commapoint < 2)
                {
                    newValue = newValue.Replace(',', '.');
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;

                }
                else
                {
                    skipEvent = true;
                    t.Text = e.OldTextValue;
                    skipEvent = false;

                }
            }
            else
            {

                // For text that fails the pattern, a lone "-" is kept so a negative number can be
                // started. Other non-blank text, such as letters or "-a", restores the previous
                // text, and blank text is kept as a cleared entry.
                if (!string.IsNullOrWhiteSpace(newValue) )
                {

                    if (newValue[0] == '-' && (newValue.Length < 2))
                    { skipEvent = true;
                        t.Text = e.NewTextValue;
                        skipEvent = false;
                    }
                    else
                    {
                        skipEvent = true;
                        t.Text = e.OldTextValue;
                        skipEvent = false;
                    }
            }
                else
                {
                    skipEvent = true;
                    t.Text = e.NewTextValue;
                    skipEvent = false;
                }

            }
            
            
        }


        /// <summary>
        /// Applies the satellite position when the entry loses focus. A lone "-" becomes "0°" with
        /// satpos 0, and the method returns right away, before the value is saved to App.AntAlign
        /// and before calculate, so the shown angles stay as they were.
        /// </summary>
        void unfocusSatpos(object sender, FocusEventArgs e)
        {
            Classes.CustomEntry t = sender as Classes.CustomEntry;
            string s = t.Text;

            if (s == "-")
            {
                skipEvent = true;

                t.Text = "0" + deg;
                antalign.satpos = 0;
                skipEvent = false;
                return;
            }
            // Blank text keeps the current position, so focusing and leaving without typing
            // restores it. Non-blank text is parsed with NumberStyles.Any and InvariantCulture,
            // which reads the points the filter writes, and a failed TryParse leaves value at 0.
            double value = antalign.satpos;
            if (!string.IsNullOrWhiteSpace(s))
            {
                Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
            }

            // Values outside -180 to 180 are clamped, e.g. 200 becomes 180 and then reads "180°
            // EAST".
            if (value < -180)
            {
                value = -180;

            }
            else if (value > 180)
            {
                value = 180;
            }
            else { antalign.satpos = value; satposentry.Text = value.ToString() + deg; }


            antalign.satpos = value;

            App.AntAlign.satpos = antalign.satpos;

            // The entry shows the magnitude with a direction: -5 is written as "5° WEST", 5 as "5°
            // EAST" and 0 with no suffix. skipEvent stays true through calculate and is cleared
            // only afterward.
            string s2;
            if (antalign.satpos < 0)
            {
                s2 = " WEST";
                double x = value * -1;
                skipEvent = true;
                satposentry.Text = x.ToString() + deg + s2;

            }
            else if (antalign.satpos == 0)
            {
                s2 = "";
                skipEvent = true;
                satposentry.Text = value.ToString() + deg + s2;
            }
            else if (antalign.satpos > 0)
            {
                s2 = " EAST";

                skipEvent = true;

                satposentry.Text = value.ToString() + deg + s2;
            }



            antalign.calculate();
            skipEvent = false;
            el.Text = antalign.elevation.ToString() + deg;
            az.Text = antalign.azimuth.ToString("0.00") + deg;
            pol.Text = antalign.polarizaton.ToString() + deg;
            satdistance.Text = antalign.satdistance.ToString("0") + " km";

        }



        /// <summary>
        /// Keystroke filter for latitude that shares its steps with satPosTextChanged and
        /// lonTextChanged; unfocusLatTextChanged applies the value.
        /// </summary>
        void latTextChanged(object sender, TextChangedEventArgs e)
        {
            if (skipEvent == true) //this is the key point - don't do reentrance when skipEvent==true
                return;
            string newValue = e.NewTextValue;
            Classes.CustomEntry t = sender as Classes.CustomEntry;


        // A lone comma is rejected here, before the pattern check, because the pattern alone would
        // accept it.
        if (newValue == ",")
            {
                skipEvent = true;
                t.Text = e.OldTextValue;
                skipEvent = false;
                return;
            }

            if (!string.IsNullOrWhiteSpace(newValue)  && IsValid(newValue))
            {
                double decimals=0;
                int comma = newValue.Split(',').Length - 1;
                int point = newValue.Split('.').Length - 1;
                int commapoint = point + comma;
                if ( comma > 1 || point> 1)
                {
                    newValue = e.OldTextValue;
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;
                }
                if (comma + point > 0)
                {
                    if (point > 0)
                    {
                        decimals = newValue.Split('.')[1].Length;
                    }
                    else if(comma > 0)
                    {
                        decimals = newValue.Split(',')[1].Length;
                    }
                }
                
                if (decimals <3 && commapoint < 2)
                {
                    newValue = newValue.Replace(',', '.');
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;

                }
                else
                {
                    skipEvent = true;
                    t.Text = e.OldTextValue;
                    skipEvent = false;

                }
            }
            else { 

                if (!string.IsNullOrWhiteSpace(newValue))
            {

                if (newValue[0] == '-' && (newValue.Length < 2))
                {
                    skipEvent = true;
                    t.Text = e.NewTextValue;
                    skipEvent = false;
                }
                else
                {
                    skipEvent = true;
                    t.Text = e.OldTextValue;
                    skipEvent = false;

                }
                    }
                else
                {
                    skipEvent = true;
                    t.Text = e.NewTextValue;
                    skipEvent = false;
                }
            }


  
            
        }





        /// <summary>
        /// Applies the latitude on unfocus. A lone "-" is first shown as "0°" with latitude 0; it
        /// then fails TryParse, so value is 0 and the in-range branch writes "0°" again. Values are
        /// clamped to -90..90, e.g. 95 becomes "90°", and each branch saves latitude and longitude
        /// together to App.AntAlign.
        /// </summary>
        void unfocusLatTextChanged(object sender, FocusEventArgs e)
        {
            Classes.CustomEntry t = sender as Classes.CustomEntry;
            string s = t.Text;
            
            if (s == "-")
            {
                skipEvent = true;
                
                t.Text = "0" + deg;
                antalign.latitude = 0;
                skipEvent = false;
            }
            // Blank text keeps the current latitude, and a failed parse gives 0.
            double value = antalign.latitude;
            if (!string.IsNullOrWhiteSpace(s))
            {
                Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
            }
            if (value < -90)
            {
                antalign.latitude = -90;
                App.AntAlign.lat = antalign.latitude;
                App.AntAlign.lng = antalign.longitude;
                skipEvent = true;
                latEntry.Text = "-90" + deg;
            }
            
            else if (value > 90)
            {
                antalign.latitude = 90;
                App.AntAlign.lat = antalign.latitude;
                App.AntAlign.lng = antalign.longitude;
                skipEvent = true;
                latEntry.Text = "90" + deg;
            }
            else { antalign.latitude = value; App.AntAlign.lat = antalign.latitude; App.AntAlign.lng = antalign.longitude; skipEvent = true; latEntry.Text = value.ToString() + deg; }
            // skipEvent stays true through the recalculation so the entry write above is not
            // filtered; after it is cleared, the four result labels are refreshed from the
            // calculator.
            antalign.calculate();
            skipEvent = false;
            el.Text = antalign.elevation.ToString() + deg;
            az.Text = antalign.azimuth.ToString("0.00") + deg;
            pol.Text = antalign.polarizaton.ToString() + deg;
            satdistance.Text = antalign.satdistance.ToString("0") + " km";

        }

        /// <summary>
        /// Same keystroke filter as latTextChanged, applied to longitude; unfocusLonTextChanged
        /// applies the value.
        /// </summary>
        void lonTextChanged(object sender, TextChangedEventArgs e)
        {
            if (skipEvent == true) //this is the key point - don't do reentrance when skipEvent==true
                return;
            string newValue = e.NewTextValue;
            
            Classes.CustomEntry t = sender as Classes.CustomEntry;

            if (newValue == ",")
            {
                skipEvent = true;
                t.Text = e.OldTextValue;
                skipEvent = false;
                return;
            }


            if (!string.IsNullOrWhiteSpace(newValue) && IsValid(newValue))
            {
                double decimals = 0;
                int comma = newValue.Split(',').Length - 1;
                int point = newValue.Split('.').Length - 1;
                int commapoint = point + comma;
                if (comma > 1 || point > 1)
                {
                    newValue = e.OldTextValue;
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;
                }
                if (comma + point > 0)
                {
                    if (point > 0)
                    {
                        decimals = newValue.Split('.')[1].Length;
                    }
                    else if (comma > 0)
                    {
                        decimals = newValue.Split(',')[1].Length;
                    }
                }

                if (decimals < 3 && commapoint < 2)
                {
                    newValue = newValue.Replace(',', '.');
                    skipEvent = true;
                    t.Text = newValue;
                    skipEvent = false;

                }
                else
                {
                    skipEvent = true;
                    t.Text = e.OldTextValue;
                    skipEvent = false;

                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(newValue))
                {

                    if (newValue[0] == '-' && (newValue.Length < 2))
                    {
                        skipEvent = true;
                        t.Text = e.NewTextValue;
                        skipEvent = false;
                    }
                    else
                    {
                        skipEvent = true;
                        t.Text = e.OldTextValue;
                        skipEvent = false;
                    }
                }
                else
                {
                    skipEvent = true;
                    t.Text = e.NewTextValue;
                    skipEvent = false;
                }
            }
        }





        /// <summary>
        /// Longitude counterpart of unfocusLatTextChanged with the range -180..180, e.g. -190
        /// becomes "-180°"; it also saves latitude and longitude together to App.AntAlign.
        /// </summary>
        void unfocusLonTextChanged(object sender, FocusEventArgs e)
        {

            Classes.CustomEntry t = sender as Classes.CustomEntry;
            string s = t.Text;

            if (s == "-")
            {
                skipEvent = true;
               
                t.Text = "0" + deg;
                antalign.longitude = 0;
                skipEvent = false;
            }
            double value = antalign.longitude;
            if (!string.IsNullOrWhiteSpace(s))
            {
                Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
            }
           
            if (value < -180)
            {
                antalign.longitude = -180;
                App.AntAlign.lat = antalign.latitude;
                App.AntAlign.lng = antalign.longitude;
                skipEvent = true;
                lonEntry.Text = "-180" + deg;
            }

            else if (value > 180)
            {
                antalign.longitude = 180;
                App.AntAlign.lat = antalign.latitude;
                App.AntAlign.lng = antalign.longitude;
                skipEvent = true;
                lonEntry.Text = "180" + deg;
            }
            else { antalign.longitude = value; App.AntAlign.lat = antalign.latitude; App.AntAlign.lng = antalign.longitude; skipEvent = true; lonEntry.Text = value.ToString() + deg; }
            antalign.calculate();
            skipEvent = false;
            el.Text = antalign.elevation.ToString() + deg;
            az.Text = antalign.azimuth.ToString("0.00") + deg;
            pol.Text = antalign.polarizaton.ToString() + deg;
            satdistance.Text = antalign.satdistance.ToString("0") + " km";

        }

        void Entry1_TextChanged(object sender, TextChangedEventArgs e)
        {
            double x = Convert.ToInt16(e.NewTextValue);

            if (x > 90)
            { x = 90; }
            else if (x < -90)
                x = -90;
        }


        async void satPosChanged(object sender, ValueChangedEventArgs e)
        {
            int newvalue = Convert.ToInt16(e.NewValue);
            antalign.satpos = newvalue;
            string s;
            if (antalign.satpos < 0)
            {
                s = " WEST";
                int x = newvalue * (-1);
                satpos.Text = x.ToString() + deg + s;

            }
            else if (antalign.satpos == 0)
            {
                s = "";
                satpos.Text = newvalue.ToString() + deg + s;
            }
            else if (antalign.satpos > 0)
            {
                s = " EAST";

                satpos.Text = newvalue.ToString() + deg + s;
            }

            await Task.Run(() =>
            {
                antalign.calculate();
            });
            el.Text = antalign.elevation.ToString() + deg;

            az.Text = antalign.azimuth.ToString("0.00") + deg;

            pol.Text = antalign.polarizaton.ToString() + deg;
             satdistance.Text = antalign.satdistance.ToString("0") + " km";

        }
        /// <summary>
        /// Gets the platform IThisLocation through DependencyService, subscribes a locationSet
        /// handler and requests a fix; the handler runs whenever the service raises the event.
        /// </summary>
        protected void LocationUpdate()
        {
            loc = DependencyService.Get<IThisLocation>();
            loc.locationSet += (object sender, MyLocationEventArgs e) =>
            {
                // Coordinates are rounded to two decimals before use, e.g. 59.33458 becomes 59.33,
                // so the entries show short values.
                double roundlat = Math.Round(e.lat, 2);
                double roundlon = Math.Round(e.lng, 2);
                // A fix is applied only while userdefined is false, so it does not replace values
                // after the user has focused an entry. It also updates the latitude and longitude
                // fields read by OnAlertYesNoClicked, but it does not write App.AntAlign.
                if (userdefined == false)
                {
                antalign.latitude = roundlat;
                antalign.longitude = roundlon;
                latitude = roundlat;
                longitude = roundlon;
                antalign.calculate();
                el.Text = antalign.elevation.ToString() + deg;
                az.Text = antalign.azimuth.ToString("0.00") + deg;
                pol.Text = antalign.polarizaton.ToString() + deg;
                // Guards the entry writes so the degree-suffixed coordinates are not passed
                // through the text filters.
                skipEvent = true;
                latEntry.Text = roundlat.ToString() + deg;
                lonEntry.Text = roundlon.ToString() + deg;
                satdistance.Text = antalign.satdistance.ToString("0") + " km";

                }


            };
            loc.getThisLocation();

        }

        void locactor(object sender, MyLocationEventArgs e)
        {
            
        }

    }
}
