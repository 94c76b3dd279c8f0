/*
 * Runs a UWP app with one page that sends values to the four output channels of a device in a
 * chosen slot, through the pac8024W wrapper. App builds the root Frame and opens MainPage.
 * MainPage shows the library version and date when it is constructed. Picking a slot in a combo
 * box initializes that slot, and pressing a channel button sends the value typed in that channel's
 * text box. The slot is kept in a field that the output buttons reuse, so outputs go to slot 0
 * until a slot is picked.
 */
using System;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using pac8024WNet;

namespace i8024W_Basic_Info_Csharp
{
    public sealed partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            Suspending += OnSuspending;
        }

        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            // An existing Frame is reused if the window already has one, so a relaunch keeps the
            // current page.
            Frame rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                rootFrame = new Frame();
                rootFrame.NavigationFailed += OnNavigationFailed;

                Window.Current.Content = rootFrame;
            }

            // During prelaunch the frame is set up, but no page is opened and the window is not
            // activated.
            if (e.PrelaunchActivated == false)
            {
                if (rootFrame.Content == null)
                {
                    rootFrame.Navigate(typeof(MainPage), e.Arguments);
                }
                Window.Current.Activate();
            }
        }

        private void OnNavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            throw new Exception("Failed to load Page " + e.SourcePageType.FullName);
        }

        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // The deferral is completed at once, so nothing is saved before suspension.
            var deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }
    }
}

namespace i8024W_Basic_Info_Csharp
{
    public sealed partial class MainPage : Page
    {
        /// <summary>
        /// Set only by the slot combo box and passed to every pac8024W call on this page.
        /// </summary>
        short slot = 0;
        public MainPage()
        {
            this.InitializeComponent();

            // X4 formats the version as four hex digits, for example 261 becomes 0105.
            Library_ver_txt.Text = string.Format("{0:X4}", pac8024W.LibVersion());
            Library_date_txt.Text = pac8024W.LibDate();
        }

        private void slot_cbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            slot = (short)slot_cbx.SelectedIndex;
            // The page treats a return of 0 as success, and only then reads the firmware version
            // for the same slot.
            if (pac8024W.Init(slot) == 0)
            {
                FW_ver_txt.Text = string.Format("{0:X4}", pac8024W.FirmwareVersion(slot));
                Status_txt.Text = "Init OK!!";
            }
            else
            {
                Status_txt.Text = "Init Failed!!";
            }

        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            short ch = 0;
            Button btn = sender as Button;
            ComboBox[] cbx = new ComboBox[] { T0_cbx, T1_cbx, T2_cbx, T3_cbx };
            TextBox[] txt = new TextBox[] { D0_txt, D1_txt, D2_txt, D3_txt };
            // The button's caption, not its name, picks the channel, and any other caption leaves
            // ch at 0.
            switch (btn.Content)
            {
                case "O0_btn": ch = 0; break;
                case "O1_btn": ch = 1; break;
                case "O2_btn": ch = 2; break;
                case "O3_btn": ch = 3; break;
            }

            try
            {
                // Indexes 0 and 1 parse the text as a float for voltage or current, and 2 and 3
                // parse it as a 16-bit integer for the raw variants. short.Parse reads decimal, so
                // typing 100 sends 100. Any other index sends nothing.
                switch (cbx[ch].SelectedIndex)
                {
                    case 0: pac8024W.VoltageOut(slot, ch, float.Parse(txt[ch].Text)); break;
                    case 1: pac8024W.CurrentOut(slot, ch, float.Parse(txt[ch].Text)); break;
                    case 2: pac8024W.VoltageOut_Hex(slot, ch, short.Parse(txt[ch].Text)); break;
                    case 3: pac8024W.CurrentOut_Hex(slot, ch, short.Parse(txt[ch].Text)); break;
                }
            }
            // Such an entry gets a status message instead of ending the app.
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                Status_txt.Text = "Invalid Output Data!!";
            }
        }

        private void Exit_btn_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Exit();
        }
    }
}
