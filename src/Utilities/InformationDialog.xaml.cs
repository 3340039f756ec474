/*
 * Information dialog whose title and body are dependency properties that the markup can bind to.
 * The constructor fills both after loading the markup. ShowInfoDialog passes the window and a
 * native parent handle to the dependency-injection library's ShowDialog extension.
 */
using System;
using System.Windows;
using ExtensionMethods = ObsaDex.DependencyInjection.Utility.ExtensionMethods;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Interaction logic for InformationDialog.xaml
	/// </summary>
	public partial class InformationDialog
	{
		/// <summary>
		/// Both properties default to an empty string, so bound text is blank rather than null
		/// until the constructor sets it.
		/// </summary>
		public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register("TitleText", typeof(string), typeof(InformationDialog), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty BodyTextProperty = DependencyProperty.Register("BodyText", typeof(string), typeof(InformationDialog), new PropertyMetadata(string.Empty));

		public InformationDialog(string titleText, string bodyText)
		{
			InitializeComponent();

			TitleText = titleText;
			BodyText = bodyText;
		}

		public string TitleText
		{
			get => (string)GetValue(TitleTextProperty);
			set => SetValue(TitleTextProperty, value);
		}

		public string BodyText
		{
			get => (string)GetValue(BodyTextProperty);
			set => SetValue(BodyTextProperty, value);
		}

		public void ShowInfoDialog(IntPtr parentHandle)
		{
			ExtensionMethods.ShowDialog(this, parentHandle);
        }
	}
}
