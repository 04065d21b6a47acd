/*
 * Start page shown as a cockpit. The constructor can host a detail control whose type name,
 * constructor argument and size come from the client settings; on success it moves the logo to the
 * bottom right. ShowOrUpdateContent creates a CockpitControl on its first call and, on later
 * calls, refreshes it if it implements IUpdatablePanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Belnolia.Client;
using Belnolia.Client.Agent;

namespace Belnolia
{
    /// <summary>
    /// Interaction logic for StartPageControl.xaml
    /// </summary>
    public partial class StartPageControl : UserControl, ICockpit
    {
        public HttpLink ClientLink
        {
            get { return (HttpLink)GetValue(ClientLinkProperty); }
            set { SetValue(ClientLinkProperty, value); }
        }
        /// <summary>
        /// The change callback does nothing, so setting ClientLink has no side effects.
        /// </summary>
        public static readonly DependencyProperty ClientLinkProperty = DependencyProperty.Register("ClientLink", typeof(HttpLink), typeof(StartPageControl), new FrameworkPropertyMetadata(ClientLinkPropertyChanged));
        public static void ClientLinkPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

        }

        public bool HideLowerPane
        {
            get { return true; }
        }

        System.Windows.Controls.Control m_Cockpit = null;

        public StartPageControl(HttpLink clientLink)
        {
            ClientLink = clientLink;
            InitializeComponent();

            // First tries a constructor taking the link and the CockpitDetailParam string.
            // MissingMethodException means there is none, so the link-only constructor is tried.
            // Any other failure, including an unknown type name, leaves the content unchanged and
            // the logo where it was.
            if (!String.IsNullOrEmpty(ClientLink.ClientSettings["CockpitDetailType"]))
                try
                {
                    ContentCtrl.Content = Activator.CreateInstance(Type.GetType(ClientLink.ClientSettings["CockpitDetailType"]), ClientLink, ClientLink.ClientSettings["CockpitDetailParam"]);
                    Logo.HorizontalAlignment = HorizontalAlignment.Right;
                    Logo.VerticalAlignment = VerticalAlignment.Bottom;

                }
                catch (MissingMethodException)
                {
                    try
                    {
                        ContentCtrl.Content = Activator.CreateInstance(Type.GetType(ClientLink.ClientSettings["CockpitDetailType"]), ClientLink);
                        Logo.HorizontalAlignment = HorizontalAlignment.Right;
                        Logo.VerticalAlignment = VerticalAlignment.Bottom;

                    }
                    catch (Exception) { }
                }
                catch (Exception) { }

            // Non-numeric width or height values are ignored; "400" sets 400.
            if (!String.IsNullOrEmpty(ClientLink.ClientSettings["CockpitDetailWidth"]))
            {
                int width = 0;
                if (int.TryParse(ClientLink.ClientSettings["CockpitDetailWidth"], out width))
                    ContentCtrl.Width = width;
            }

            if (!String.IsNullOrEmpty(ClientLink.ClientSettings["CockpitDetailHeight"]))
            {
                int height = 0;
                if (int.TryParse(ClientLink.ClientSettings["CockpitDetailHeight"], out height))
                    ContentCtrl.Height = height;
            }
        }

        public void ShowOrUpdateContent()
        {
            // The control is created once and then reused; later calls only refresh it.
            if (m_Cockpit == null)
            {
                m_Cockpit = new CockpitControl(ClientLink);
            }
            else
            {
                var upd = m_Cockpit as IUpdatablePanel;
                if (upd != null)
                    upd.Refresh();
            }
        }
    }
}
