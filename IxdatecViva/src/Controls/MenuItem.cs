/*
 * A tappable menu row whose icon and text are passed straight through to its child image and
 * label. Its command is a bindable property, and a tap runs that command. Each setter returns
 * early when the value is unchanged, so property-changed is raised only on a real change.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
	public partial class MenuItem : Grid
	{
		/// <summary>
		/// Registered as a bindable property so a view model can bind Command; Icon and Text are
		/// plain properties and are not bindable.
		/// </summary>
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(
			"Command",
			typeof(ICommand),
			typeof(MenuItem),
			default(ICommand));

		public MenuItem()
		{
			InitializeComponent();
			// The tap recognizer sits on the whole grid, so a tap anywhere on the row counts.
			var tapGesture = new TapGestureRecognizer();
			tapGesture.Tapped += TapGesture_Tapped;
			GestureRecognizers.Add(tapGesture);
		}

		private void TapGesture_Tapped(object sender, EventArgs e)
		{
			try
			{
				// The command runs with a null parameter, and only when CanExecute(null) returns
				// true.
				if (Command != null && Command.CanExecute(null))
				{
					Command.Execute(null);
				}
			}
			catch (Exception)
			{
			}
		}

		public ImageSource Icon
		{
			get
			{
				// Reads back from the child image, so the image's current source is the only
				// stored value.
				return MenuIcon.Source;
			}
			set
			{
				if (Equals(Icon, value))
				{
					return;
				}

				MenuIcon.Source = value;
				OnPropertyChanged();
			}
		}

		public string Text
		{
			get
			{
				return MenuText.Text;
			}
			set
			{
				if (string.Equals(Text, value, StringComparison.Ordinal))
				{
					return;
				}

				MenuText.Text = value;
				OnPropertyChanged();
			}
		}

		public ICommand Command
		{
			get
			{
				return GetValue(CommandProperty) as ICommand;
			}

			set
			{
				if (Equals(Command, value))
				{
					return;
				}

				SetValue(CommandProperty, value);
				OnPropertyChanged();
			}
		}
	}
}
