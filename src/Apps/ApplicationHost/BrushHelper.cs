/*
 * Edits the colour of one named theme brush as separate A, R, G and B bytes that UI controls can
 * bind to. SetBrush loads a solid brush, or a gradient brush one stop at a time through
 * GradientStop. Each component change raises notifications and calls SaveChanges, which writes
 * GetBrush back to Theme.CurrentTheme at most about once every 200 ms. Before another brush or
 * stop is loaded, an edited colour is pushed to the front of NamedColorList.RecentList.
 */
using Belnolia.Client.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls.WpfPropertyGrid;
using System.Collections.ObjectModel;

namespace Belnolia
{
	public class BrushHelper : System.ComponentModel.INotifyPropertyChanged
	{
		private byte m_A;
		private byte m_R;
		private byte m_G;
		private byte m_B;
		private string m_Name;
		private Brush m_Brush;
		private int m_GradientStop;
		/// <summary>
		/// One-shot use: the tick handler stops the timer before saving, so a burst of edits
		/// produces a single delayed save.
		/// </summary>
		private DispatcherTimer m_DispatcherTimer = new DispatcherTimer();
		/// <summary>
		/// MinValue makes the first change save immediately instead of starting the timer.
		/// </summary>
		private DateTime m_LastSave = DateTime.MinValue;
		/// <summary>
		/// Baseline captured when a brush or stop is loaded; ColorHasChanged compares the current
		/// bytes against it.
		/// </summary>
		private Color m_InitialColor;
		/// <summary>
		/// Holds the indexes 0 to n-1 of the loaded gradient's stops; empty for a solid brush.
		/// </summary>
		private ObservableCollection<int> m_GradientStops = new ObservableCollection<int>();

		public BrushHelper()
		{
			m_DispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
			m_DispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
		}

		private void dispatcherTimer_Tick(object sender, EventArgs e)
		{
			m_DispatcherTimer.Stop();
			SaveChangesWorker();
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public string ColorText
		{
			get
			{
				// For example A=255, R=16, G=32, B=48 gives "#FF102030".
				return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
			}
			set
			{
				// Expects "#AARRGGBB". Parse errors are swallowed, and components parsed before
				// the error keep their new values; "#FF10" sets A and R, then the third Substring
				// throws.
				try
				{
					A = byte.Parse(value.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
					R = byte.Parse(value.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
					G = byte.Parse(value.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
					B = byte.Parse(value.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
				}
				catch (Exception)
				{
				}
			}
		}

		public byte A
		{
			get
			{
				return m_A;
			}
			set
			{
				// Skipping equal values avoids notifications and an unneeded save.
				if (value != m_A)
				{
					m_A = value;
					FirePropertyChanged("A");
					FirePropertyChanged("ColorText");
					FirePropertyChanged("Color");
					SaveChanges();
				}
			}
		}

		public byte R
		{
			get
			{
				return m_R;
			}
			set
			{
				if (value != m_R)
				{
					m_R = value;
					FirePropertyChanged("R");
					FirePropertyChanged("ColorText");
					FirePropertyChanged("Color");
					SaveChanges();
				}
			}
		}

		public byte G
		{
			get
			{
				return m_G;
			}
			set
			{
				if (value != m_G)
				{
					m_G = value;
					FirePropertyChanged("G");
					FirePropertyChanged("ColorText");
					FirePropertyChanged("Color");
					SaveChanges();
				}
			}
		}

		public byte B
		{
			get
			{
				return m_B;
			}
			set
			{
				if (value != m_B)
				{
					m_B = value;
					FirePropertyChanged("B");
					FirePropertyChanged("ColorText");
					FirePropertyChanged("Color");
					SaveChanges();
				}
			}
		}

		public Color Color
		{
			get
			{
				return Color.FromArgb(A, R, G, B);
			}
			set
			{
				// Fields are written directly so that changing several components causes one save
				// and one ColorText/Color notification instead of one per component.
				bool changed = false;

				if (value.A != m_A)
				{
					m_A = value.A;
					FirePropertyChanged("A");
					changed = true;
				}

				if (value.R != m_R)
				{
					m_R = value.R;
					FirePropertyChanged("R");
					changed = true;
				}

				if (value.G != m_G)
				{
					m_G = value.G;
					FirePropertyChanged("G");
					changed = true;
				}

				if (value.B != m_B)
				{
					m_B = value.B;
					FirePropertyChanged("B");
					changed = true;
				}

				if (changed)
				{
					FirePropertyChanged("ColorText");
					FirePropertyChanged("Color");
					SaveChanges();
				}
			}
		}

		public Color InitialColor
		{
			get
			{
				return m_InitialColor;
			}
		}

		public bool ColorHasChanged
		{
			get
			{
				return m_A != InitialColor.A ||
						m_R != InitialColor.R ||
						m_G != InitialColor.G ||
						m_B != InitialColor.B;
			}
		}

		public DateTime LastSave
		{
			get
			{
				return m_LastSave;
			}
		}

		private void SaveChanges()
		{
			// If the timer is already running, nothing is done; the pending tick saves the latest
			// bytes. Example: a change at 0 ms saves at once, one at 50 ms starts the timer, and
			// the tick at 250 ms saves both.
			if (!m_DispatcherTimer.IsEnabled)
			{
				if (DateTime.Now.Subtract(m_LastSave).TotalMilliseconds > 200)
				{
					SaveChangesWorker();
				}
				else
					m_DispatcherTimer.Start();
			}
		}

		private void SaveChangesWorker()
		{
			// Without a name nothing is written and LastSave stays unchanged.
			if (!string.IsNullOrEmpty(Name))
			{
                Theme.CurrentTheme.SetBrush(Name, GetBrush());
				m_LastSave = DateTime.Now;
				FirePropertyChanged("LastSave");
			}
		}

		public ObservableCollection<int> GradientStops
		{
			get
			{
				return m_GradientStops;
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		public int GradientStop
		{
			get
			{
				return m_GradientStop;
			}
			set
			{
				// The value is stored even when out of range; only an in-range index loads a stop.
				m_GradientStop = value;

				if (value >= 0 && value < m_GradientStops.Count)
				{
                    // Records the edited colour of the stop being left before its values are
                    // replaced.
                    if (ColorHasChanged)
                    {
                        SaveRecent(ColorText, Color);
                    }
					// Fields are set directly, so loading a stop does not save anything back to
					// the theme.
					var brush = m_Brush as GradientBrush;
					m_A = brush.GradientStops[GradientStop].Color.A;
					m_R = brush.GradientStops[GradientStop].Color.R;
					m_G = brush.GradientStops[GradientStop].Color.G;
					m_B = brush.GradientStops[GradientStop].Color.B;

					// Resetting the baseline makes ColorHasChanged false for the newly loaded
					// stop.
					m_InitialColor = Color.FromArgb(A, R, G, B);
					FirePropertyChanged("InitialColor");
					ForceRefresh();
                }
				FirePropertyChanged("GradientStop");
			}
		}
		
		public void SetBrush(string name, Brush brush)
		{
			// The name is set even when brush is null; a null brush leaves the previous brush and
			// bytes in place.
			m_Name = name;

			if (brush != null)
			{
                // Records the previous brush's edit before the new brush's colours overwrite the
                // bytes.
                if (ColorHasChanged)
                {
                    SaveRecent(ColorText, Color);
                }
                m_Brush = brush;
				GradientStops.Clear();

				if (brush is SolidColorBrush)
				{
					var myBrush = brush as SolidColorBrush;
					m_A = myBrush.Color.A;
					m_R = myBrush.Color.R;
					m_G = myBrush.Color.G;
					m_B = myBrush.Color.B;
					m_InitialColor = Color.FromArgb(A, R, G, B);
					FirePropertyChanged("InitialColor");
				}
				else if(brush is GradientBrush)
				{
					var myBrush = brush as GradientBrush;
					for (int i = 0; i < myBrush.GradientStops.Count; i++)
						GradientStops.Add(i);

					// The setter loads stop 0 and notifies, but it runs only after GradientStops
					// has been filled, because it checks the index against that collection.
					GradientStop = 0;

					m_A = myBrush.GradientStops[GradientStop].Color.A;
					m_R = myBrush.GradientStops[GradientStop].Color.R;
					m_G = myBrush.GradientStops[GradientStop].Color.G;
					m_B = myBrush.GradientStops[GradientStop].Color.B;
					m_InitialColor = Color.FromArgb(A, R, G, B);
					FirePropertyChanged("InitialColor");
				}
			}
			FirePropertyChanged("Name");
		}

        private void SaveRecent(string name, System.Windows.Media.Color color)
        {
            var namedColors = NamedColorList.RecentList;
            // Matches on ARGB only, so an existing entry with the same colour moves to the front
            // under the new name.
            var existingItem = namedColors.FirstOrDefault(nc => nc.Color.A == color.A && nc.Color.R == color.R && nc.Color.G == color.G && nc.Color.B == color.B);
            if (existingItem != null)
            {
                namedColors.Remove(existingItem);
            }

            namedColors.Insert(0, new NamedColor(name, color));
            // Caps the list at 141 entries by dropping the last one.
            if (namedColors.Count() > 141)
            {
                namedColors.RemoveAt(namedColors.Count() - 1);
            }
        }
		
		public Brush GetBrush()
		{
			// The held brush is modified in place and returned, so the theme receives the same
			// instance.
			if (m_Brush is SolidColorBrush)
			{
				var brush = m_Brush as SolidColorBrush;
				brush.Color = Color.FromArgb(A, R, G, B);
				return brush;
			}
			else if (m_Brush is GradientBrush)
			{
				var brush = m_Brush as GradientBrush;
				// Only the currently selected stop is overwritten; the other stops keep their
				// colours.
				brush.GradientStops[GradientStop].Color = Color.FromArgb(A, R, G, B);
				m_Brush = brush;
				return brush;
			}
			else
				throw new NotImplementedException();
		}

		/// <summary>
		/// Notifies every component without saving; callers use it after the fields were written
		/// directly.
		/// </summary>
		public void ForceRefresh()
		{
			FirePropertyChanged("ColorText");
			FirePropertyChanged("Color");
			FirePropertyChanged("A");
			FirePropertyChanged("R");
			FirePropertyChanged("G");
			FirePropertyChanged("B");
		}

		public Brush Brush
		{
			get
			{
				return m_Brush;
			}
		}
	}
}
