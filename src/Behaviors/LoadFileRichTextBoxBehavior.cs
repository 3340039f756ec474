/*
 * Loads RTF from the file named by FilePath into the attached RichTextBox's document and then
 * clears its undo history. The handler is hooked up in OnAttached and removed in OnDetaching, so
 * the file is read again on every Loaded event while attached. If the path does not name an
 * existing file, the document is left as it was.
 */
using Microsoft.Xaml.Behaviors;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SnagitCommonDotNet.Behaviors
{
	internal class LoadFileRichTextBoxBehavior : Behavior<RichTextBox>
	{
		public string FilePath
		{
			get { return GetValue(FilePathProperty) as string; }
			set { SetValue(FilePathProperty, value); }
		}

		public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
			nameof(FilePath),
			typeof(string),
			typeof(LoadFileRichTextBoxBehavior),
			new PropertyMetadata(string.Empty));

		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObject_Loaded;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
			base.OnDetaching();
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			ReadFile(FilePath, AssociatedObject.Document);
			ClearUndoStack();
		}

		private static void ReadFile(string inFilename, FlowDocument inFlowDocument)
		{
			// File.Exists is false for a null or empty path, so the default empty FilePath loads
			// nothing.
			if (!System.IO.File.Exists(inFilename))
			{
				return;
			}

			// The range spans the whole document, so Load replaces all existing content instead of
			// inserting into it.
			TextRange range = new TextRange(inFlowDocument.ContentStart, inFlowDocument.ContentEnd);
			using (FileStream fileStream = new FileStream(inFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				range.Load(fileStream, System.Windows.DataFormats.Rtf);
			}
		}

		private void ClearUndoStack()
		{
			// Turning undo off discards the recorded undo stack, so the user cannot undo back past
			// the loaded text; turning it on again records later edits.
			AssociatedObject.IsUndoEnabled = false;
			AssociatedObject.IsUndoEnabled = true;
		}
	}
}
