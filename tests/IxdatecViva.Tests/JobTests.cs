/*
 * Runs the app's user jobs from start to finish against the shared ServerFixture. Most tests start
 * a Phone on a settings file, send it scripted steps such as "tap Landsort", "menu", "back" or
 * "resume" through Do, and check the text, alerts and toolbar lines that Do or Screen return. All
 * tests are in the xUnit "server" collection, so they run one after another. That lets a test
 * change process-wide environment variables (PHONE_GPS, PHONE_NIGHT_MODE, PHONE_LOCALE) or stop
 * the server without disturbing another. Tests that close a Phone and open a new one on the same
 * file check what the app keeps between starts.
 */
using System;
using System.Linq;
using Android.Util;
using Android.Views;
using Ixdatec.Viva.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace IxdatecViva.Tests
{
    /// <summary>
    /// Each job of the app, from the start, on the host with the server's data and taps as a user
    /// makes them.
    /// </summary>
    [Collection("server")]
    public class JobTests
    {
        /// <summary>
        /// Every test in the "server" collection gets this same instance, so a test that stops it
        /// must start it again before it ends.
        /// </summary>
        private readonly ServerFixture _server;

        public JobTests(ServerFixture server)
        {
            _server = server;
            // xUnit builds a new JobTests for each test, so this runs before every test.
            // Environment variables belong to the whole process, so clearing the three here keeps
            // a GPS fix, night mode or locale set by an earlier test from reaching the next one.
            Environment.SetEnvironmentVariable("PHONE_GPS", null);
            Environment.SetEnvironmentVariable("PHONE_NIGHT_MODE", null);
            Environment.SetEnvironmentVariable("PHONE_LOCALE", null);
        }

        /// <summary>
        /// Counts lines that contain the text, not occurrences: for "[alert] A", the screen
        /// "x\n[alert] A [alert] A\n[alert] A" gives 2.
        /// </summary>
        private static int Count(string screen, string text) => screen.Split('\n').Count(x => x.Contains(text));

        [Fact]
        public void FirstStartShowsTheIntroOnce()
        {
            // A new settings file makes this a first start. The second Phone reuses the file, so
            // the intro can be missing there only because of what the first run stored.
            var file = Phone.NewSettingsFile();
            var first = new Phone(file);
            Assert.Contains("Välkommen till ViVa", first.Screen);
            Assert.Contains("Nytt: vattenstånd i MVY", first.Screen);
            // Tapping OK dismisses the intro, and the map behind it is recognised by its Landsort
            // marker.
            Assert.Contains("(marker Landsort", first.Do("tap OK"));
            first.Close();

            var second = new Phone(file);
            Assert.DoesNotContain("Välkommen", second.Screen);
            Assert.Contains("(marker Landsort", second.Screen);
        }

        [Fact]
        public void LinksOpenInTheBrowser()
        {
            var intro = new Phone(Phone.NewSettingsFile());
            // The intro carries its own link, so this Phone is never taken past it.
            Assert.Contains("[opened] http://ixdatec.se/", intro.Do("tap ixdatec.se"));

            var phone = Phone.OnMap(out _);
            phone.Do("menu", "tap Om Ixdatec");
            Assert.Contains("[opened] http://www.sjofartsverket.se/", phone.Do("tap www.sjofartsverket.se"));
            // Goes back to the map through the menu, switches the sea-weather overlay on and opens
            // a district, whose page carries the report's link.
            phone.Do("menu", "tap Karta", "tap Inställningar", "tap Sjöväder på kartan", "tap Bottenhavet");
            Assert.Contains("[opened] https://www.smhi.se/vader/prognoser/sjorapporten", phone.Do("tap https://www.smhi.se/vader/prognoser/sjorapporten"));
        }

        [Fact]
        public void MapShowsAPinPerStationWithItsValue()
        {
            var screen = Phone.OnMap(out _).Screen;

            // The marker text holds the whole part of the value: 5.3 gives "5", and 6.4 gives "6"
            // below.
            Assert.Contains("(marker Landsort | 5.3 | ic_wind_10 text \"5\" outline Black | at 58.742,17.868)", screen);
            Assert.Contains("(marker Forsmark | 6.4 | ic_wind_15 text \"6\"", screen);
            // No sample: the plain marker.
            Assert.Contains("(marker Falsterbo | ic_station_marker | at 55.3837,12.8167)", screen);
            // Six markers, one for each station in the list at 878, Falsterbo included although it
            // has no value.
            Assert.Equal(6, Count(screen, "(marker "));
        }

        [Fact]
        public void ParameterChoiceIsKeptAcrossStarts()
        {
            var phone = Phone.OnMap(out var file);
            // Switching the parameter redraws every marker with the water-temperature icon and
            // value, 12.4 shown as "12".
            var screen = phone.Do("tap Vattentemperatur");
            Assert.Contains("(marker Landsort | 12.4 | ic_menu_vattentemp text \"12\"", screen);
            phone.Close();

            // A new start on the same file must use the stored parameter from its first fetch;
            // otherwise Landsort would carry the wind value seen at 755.
            screen = new Phone(file).Screen;
            Assert.Contains("(picker: Vattentemperatur |", screen);
            Assert.Contains("(marker Landsort | 12.4 | ic_menu_vattentemp", screen);
        }

        [Fact]
        public void MapOptionsAreAppliedAndKept()
        {
            var phone = Phone.OnMap(out var file);
            // Water level is chosen first so that the MVY switch shows on the markers. The taps on
            // Sjökort and Sjökortsförsäljare come before the two tile-overlay checks.
            phone.Do("tap Vattenstånd", "tap Inställningar", "tap Sjökort", "tap Sjökortsförsäljare");
            var screen = phone.Do("tap Vattenstånd i MVY");
            Assert.Contains("Ref: MVY", screen);
            Assert.Contains("(marker Landsort | -8 (MVY) | ic_menu_vattenstand text \"-8\" outline Black", screen);
            // Vänersborg keeps 32 and its own reference even in MVY, because the server converts
            // only stations stored in RH2000 (value minus MvyOffset). That marker has an OrangeRed
            // outline instead of Black.
            Assert.Contains("(marker Vänersborg | 32 (Sjökortsnivå) | ic_menu_vattenstand text \"32\" outline OrangeRed", screen);
            Assert.Contains("(tile overlay: https://charts.example/", screen);
            Assert.Contains("(tile overlay: https://chartcatalog.example/", screen);
            phone.Close();

            // After a restart, the MVY choice and the overlays must come back from the file.
            // Forsmark is already in MVY, and the EPSG parameters are looked for anywhere on the
            // screen.
            screen = new Phone(file).Screen;
            Assert.Contains("Ref: MVY", screen);
            Assert.Contains("CRS=EPSG%3A32633", screen);
            Assert.Contains("SRS=EPSG%3A4326", screen);
            Assert.Contains("(marker Forsmark | 12 (MVY)", screen);
        }

        [Fact]
        public void GoToMyPositionMovesTheMapOrSaysThereIsNoFix()
        {
            var phone = Phone.OnMap(out _);
            // With PHONE_GPS cleared by the constructor there is no fix, which gives an alert
            // instead of a move.
            Assert.Contains("[alert] Min position: Din position kunde inte bestämmas.", phone.Do("tap Min position"));

            // The variable is set between two taps on the same Phone, so the test needs the
            // position to be read at the tap, not at start.
            Environment.SetEnvironmentVariable("PHONE_GPS", "57.7,11.9");
            Assert.Contains("centre 57.7,11.9", phone.Do("tap Min position"));
        }

        [Fact]
        public void RefreshRedrawsThePins()
        {
            // A refresh must replace the pins, not add to them: there are still six markers, and
            // Landsort's value is unchanged.
            var screen = Phone.OnMap(out _).Do("tap Uppdatera");

            Assert.Equal(6, Count(screen, "(marker "));
            Assert.Contains("(marker Landsort | 5.3", screen);
        }

        [Fact]
        public void PinInfoOpensTheStationOrSeaWeatherPage()
        {
            var phone = Phone.OnMap(out _);
            // Tapping a station name opens its page, whose heading is marked "<".
            Assert.Contains("== < Landsort ==", phone.Do("tap Landsort"));

            // After going back, the sea-weather overlay is switched on, so a district name can be
            // tapped the same way as a station.
            phone.Do("back", "tap Inställningar", "tap Sjöväder på kartan");
            Assert.Contains("Prognos för Norra Östersjön", phone.Do("tap Norra Östersjön"));
        }

        [Fact]
        public void StationPageShowsATilePerSensor()
        {
            var phone = Phone.OnMap(out _);
            var screen = phone.Do("tap Landsort");
            // Landsort's 58.742,17.868 shown in degrees, minutes and seconds: 0.742° is 44.52',
            // which is 44'31", and 0.868° is 52.08', which is 52'5".
            Assert.Contains("N 58°44'31 E 17°52'5", screen);
            Assert.Contains("Vattentemperatur botten [°C]", screen);
            // The value has a decimal comma, as the server's Format writes it, followed by the
            // heading in degrees.
            Assert.Contains("8,1 205°", screen);
            Assert.Contains("Ström yta", screen);

            screen = phone.Do("back", "tap Ölands norra udde");
            Assert.Contains("Ur funktion", screen);
            // A refresh on the station page must replace its tiles rather than append them, so
            // Lufttemperatur is still on one line.
            Assert.Equal(1, Count(phone.Do("tap Uppdatera"), "Lufttemperatur"));
        }

        [Fact]
        public void FavouriteIsToggledAndKept()
        {
            var phone = Phone.OnMap(out var file);
            phone.Do("tap Landsort");
            // Once the station is a favourite, the toolbar item shows the opposite action.
            Assert.Contains("[toolbar: Ta bort som favorit]", phone.Do("tap Lägg till som favorit"));
            phone.Close();

            // Reopened on the same file, the favourite must still be listed.
            phone = new Phone(file);
            Assert.Contains("Landsort", phone.Do("menu", "tap Favoriter"));
            // A second tap on the same page takes the first one back.
            phone.Do("tap Landsort", "tap Ta bort som favorit", "tap Lägg till som favorit");
            // Landsort is still listed, because the last tap added it again after the removal.
            Assert.Contains("- Landsort", phone.Do("back"));
            phone.Do("tap Landsort");
            Assert.Contains("[toolbar: Lägg till som favorit]", phone.Do("tap Ta bort som favorit"));
            // With the only favourite removed, the Favoriter screen is its heading alone.
            Assert.Equal("== = Favoriter ==", phone.Do("back").Trim());
        }

        [Fact]
        public void TileOpensItsHistoryChart()
        {
            var phone = Phone.OnMap(out _);
            phone.Do("tap Landsort");
            // The tile is tapped by its title with its unit, and the chart page keeps the station
            // name in its heading.
            var wind = phone.Do("tap Byvind [m/s]");
            Assert.Contains("== < Landsort ==", wind);
            Assert.Contains("Byvind", wind);
            // 24 points match the server's history: one per hour, and the last point equals the
            // sensor's current value, because the sine term is 0 at i = 0.
            Assert.Contains("24 points", wind);
            Assert.Contains("Riktning", wind);

            phone.Do("back");
            // The water-level chart states its reference: RH2000, since MVY is not switched on in
            // this run.
            Assert.Contains("Vattenstånd ref: RH2000", phone.Do("tap Vattenstånd"));
        }

        [Fact]
        public void StationListIsGroupedByFirstLetter()
        {
            var phone = Phone.OnMap(out _);
            var screen = phone.Do("menu", "tap Stationer");

            // Groups follow Swedish order, so Ö comes after V, and Göteborg Torshamnen is filed
            // under G.
            Assert.Contains("# F\n- Falsterbo\n- Forsmark\n# G\n- Göteborg Torshamnen\n# L\n- Landsort\n# V\n- Vänersborg\n# Ö\n- Ölands norra udde", screen);
            Assert.Contains("== < Vänersborg ==", phone.Do("tap Vänersborg"));
        }

        [Fact]
        public void FavouritesAreListedByName()
        {
            var phone = Phone.OnMap(out _);
            // Vänersborg is added before Forsmark, so the order checked below comes from the
            // names, not from when the stations were added.
            phone.Do("tap Vänersborg", "tap Lägg till som favorit", "back", "tap Forsmark", "tap Lägg till som favorit", "back");
            var screen = phone.Do("menu", "tap Favoriter");

            Assert.Contains("- Forsmark\n- Vänersborg", screen);
            Assert.Contains("== < Forsmark ==", phone.Do("tap Forsmark"));
        }

        [Fact]
        public void SeaWeatherPageShowsTheReportInTheDevicesLanguage()
        {
            var phone = Phone.OnMap(out _);
            var screen = phone.Do("tap Inställningar", "tap Sjöväder på kartan", "tap Bottenhavet");
            Assert.Contains("Prognos för Bottenhavet", screen);
            Assert.Contains("Kuling 14-16 m/s i natt.", screen);
            Assert.Contains("Meteorolog", screen);
            Assert.Contains("Ett lågtryck över Norska havet", screen);
            phone.Close();

            // Set before the next Phone starts. The district names are in English too, so the
            // English name is tapped, and the text expected is the server's "en" text.
            Environment.SetEnvironmentVariable("PHONE_LOCALE", "en-US");
            phone = Phone.OnMap(out _);
            screen = phone.Do("tap Inställningar", "tap Sjöväder på kartan", "tap Sea of Bothnia");
            Assert.Contains("Gale 14-16 m/s tonight.", screen);
        }

        [Fact]
        public void MenuOpensEachPageButNotTheOneShown()
        {
            var phone = Phone.OnMap(out _);
            var menu = phone.Do("menu");
            // Each menu entry is looked for in the menu text.
            foreach (var entry in new[] { "Karta", "Stationer", "Favoriter", "Om ViVa", "Om Ixdatec" })
                Assert.Contains(entry, menu);

            // Pages reached from the menu have "=" in their heading. After going into Falsterbo
            // from Stationer, the menu must still lead back to the Stationer list.
            Assert.Contains("== = Stationer ==", phone.Do("tap Stationer"));
            phone.Do("tap Falsterbo", "menu");
            Assert.Contains("== = Stationer ==", phone.Do("tap Stationer"));
            Assert.Contains("== = Karta ==", phone.Do("menu", "tap Karta"));
        }

        [Fact]
        public void InfoPagesShowVersionAndBody()
        {
            var phone = Phone.OnMap(out _);
            Assert.Contains("Version 2.1.0 (21)", phone.Do("menu", "tap Om ViVa"));
            var screen = phone.Do("menu", "tap Om Ixdatec");
            Assert.Contains("Ixdatec utvecklar system", screen);
        }

        [Fact]
        public void NightModeGivesTheDarkTheme()
        {
            // Set before the Phone is made, so the dark theme must be chosen at start.
            Environment.SetEnvironmentVariable("PHONE_NIGHT_MODE", "yes");

            Assert.Contains("(map: dark style", Phone.OnMap(out _).Screen);
        }

        [Fact]
        public void MapPositionIsRestoredAndResumeFetchesTheReport()
        {
            // With a fix, Min position moves the map, and the next start on the same file must
            // open at that centre.
            Environment.SetEnvironmentVariable("PHONE_GPS", "57.7,11.9");
            var phone = Phone.OnMap(out var file);
            phone.Do("tap Min position");
            phone.Close();

            phone = new Phone(file);
            Assert.Contains("centre 57.7,11.9", phone.Screen);
            // With the server stopped, the sea-report fetch on resume fails and shows the Sjöväder
            // saknas alert. The finally block starts the server again even if the assertion fails.
            _server.Stop();
            try
            {
                Assert.Contains("[alert] Sjöväder saknas", phone.Do("resume"));
            }
            finally
            {
                _server.Start();
            }
        }

        [Fact]
        public void ServiceDownShowsTheConnectionAlertOnce()
        {
            var file = Phone.NewSettingsFile();
            // The server is down from the first start, so every fetch fails. Each alert must
            // appear exactly once, and a later refresh must not raise the connection alert again.
            _server.Stop();
            try
            {
                var phone = new Phone(file);
                var screen = phone.Do("tap OK");
                Assert.Equal(1, Count(screen, "[alert] Anslutningsfel"));
                Assert.Equal(1, Count(screen, "[alert] Sjöväder saknas"));
                Assert.Equal(0, Count(phone.Do("tap Uppdatera"), "[alert] Anslutningsfel"));
            }
            finally
            {
                _server.Start();
            }
        }

        [Fact]
        public void LabelsAndButtonsAreSizedInDpAndPickersCentred()
        {
            // RegisterAll reads the ExportRenderer attributes, so that GetHandlerForObject gives
            // the app's renderers for Label, Button and Picker.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            var context = Android.App.Application.Context;

            var label = Registrar.Registered.GetHandlerForObject<DpLabelRenderer>(new Label(), context);
            label.SetElement(new Label { FontSize = 20 });
            var button = Registrar.Registered.GetHandlerForObject<DpButtonRenderer>(new Button(), context);
            button.SetElement(new Button { Text = "ok" });
            var picker = Registrar.Registered.GetHandlerForObject<CustomPickerRenderer>(new Picker(), context);
            picker.SetElement(new Picker());

            // FontSize 20 must be set as 20 dip, the button text must keep its case, and the
            // picker text must be centred.
            Assert.Equal((ComplexUnitType.Dip, 20f), (label.Control.TextSizeUnit, label.Control.TextSize));
            Assert.Equal((ComplexUnitType.Dip, false), (button.Control.TextSizeUnit, button.Control.AllCaps));
            Assert.Equal(GravityFlags.Center, picker.Control.Gravity);
        }
    }
}
