/*
 * Renders a small tag markup string as inlines of the attached TextBlock: bold runs, hyperlinks
 * that run the bound command with the href as parameter, and bullet lists built from
 * BulletDecorator elements. Attaching, and every change of Text, calls UpdateText, which clears
 * the block and either shows the string as is or hands it to ParseText. ParseText walks the string
 * left to right, and ParseBulletList and ParseNextTextSegment consume what they read through ref
 * parameters. If any piece fails to parse, the whole raw string is shown instead. Tags are matched
 * as exact, case-sensitive prefixes.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Automatically parses text with simple html tags and displays in text block
	/// Supported tags: b, ul, li, a
	/// </summary>
	public sealed class SimpleHtmlTextBlockBehavior : Behavior<TextBlock>
	{
		const string BoldStartTag = @"<b>";
		const string BoldEndTag = @"</b>";

		const string BulletListStartTag = @"<ul>";
		const string BulletListEndTag = @"</ul>";

		const string BulletStartTag = @"<li>";
		const string BulletEndTag = @"</li>";

		/// <summary>
		/// A link must be written exactly as &lt;a href="..."&gt;, with double quotes, and the URL
		/// ends at the first "&gt;.
		/// </summary>
		const string LinkStartOpenTag = @"<a href=""";
		const string LinkStartCloseTag = @""">";
		const string LinkEndTag = @"</a>";

		public RelayCommand<string> HyperlinkCommand
		{
			get { return (RelayCommand<string>) GetValue(HyperlinkCommandProperty); }
			set { SetValue(HyperlinkCommandProperty, value); }
		}

		public string Text
		{
			get { return ((string) GetValue(TextProperty)); }
			set { SetValue(TextProperty, value); }
		}

		public static readonly DependencyProperty HyperlinkCommandProperty =
			DependencyProperty.Register(nameof(HyperlinkCommand), typeof(RelayCommand<string>), typeof(SimpleHtmlTextBlockBehavior), new PropertyMetadata(null));

		/// <summary>
		/// Trimming removes only newline characters and spaces, so tabs between tags are kept as
		/// text.
		/// </summary>
		private static char[] _whiteSpaceArray = System.Environment.NewLine.ToCharArray().Append(' ').ToArray();

		public static readonly DependencyProperty TextProperty =
				DependencyProperty.Register(nameof(Text), typeof(string), typeof(SimpleHtmlTextBlockBehavior), new PropertyMetadata(string.Empty, OnTextChanged));

		private static void OnTextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((SimpleHtmlTextBlockBehavior) sender).OnTextChanged();
		}

		private void OnTextChanged()
		{
			UpdateText();
		}

		protected override void OnAttached()
		{
			UpdateText();
		}

		private void UpdateText()
		{
			// Text can change before the behavior is attached; OnAttached renders it later.
			if (AssociatedObject == null)
			{
				return;
			}

			// Both Text and Inlines are cleared so that nothing from the previous value stays
			// visible.
			AssociatedObject.Text = string.Empty;
			AssociatedObject.Inlines.Clear();

			string text = Text;
			// If HTML encoding leaves the string unchanged, it holds no '<' or '&' and so cannot
			// hold tags. A string such as "a < b" still goes to the parser, which renders it as
			// the runs "a " and "< b".
			if (text == WebUtility.HtmlEncode(text))
			{
				AssociatedObject.Text = text;
				return;
			}

			// Setting Text on failure replaces any inlines already added, so no partial output is
			// left.
			if (!ParseText(AssociatedObject.Inlines, text))
			{
				AssociatedObject.Text = Text;
			}
		}

		private bool ParseText(InlineCollection inlines, string text)
		{
			while (!string.IsNullOrEmpty(text))
			{
				if (text.StartsWith(BulletListStartTag))
				{
					// Whitespace after <ul> is dropped so the first <li> is found at the start.
					text = text.Substring(BulletListStartTag.Length).TrimStart(_whiteSpaceArray);
					if (!ParseBulletList(inlines, ref text))
					{
						return false;
					}
				}
				else
				{
					Inline nextInline = ParseNextTextSegment(ref text);
					if (nextInline == null)
					{
						return false;
					}

					inlines.Add(nextInline);
				}
			}

			return true;
		}

		private bool ParseBulletList(InlineCollection inlines, ref string text)
		{
			// This is an early exit: a list with no closing tag anywhere in the rest of the string
			// fails the whole parse.
			if (!text.Contains(BulletListEndTag))
			{
				return false;
			}

			// Each pass must consume exactly one <li>...</li>. Anything other than whitespace
			// between items makes the list fail.
			while (!text.StartsWith(BulletListEndTag))
			{
				text = text.TrimStart(_whiteSpaceArray);
				if (text.StartsWith(BulletStartTag))
				{
					text = text.Substring(BulletStartTag.Length);

					int bulletEndIndex = text.IndexOf(BulletEndTag, StringComparison.Ordinal);
					// The check requires an index greater than zero, so an empty item "<li></li>"
					// fails.
					if (bulletEndIndex > 0)
					{
						string bulletText = text.Substring(0, bulletEndIndex);
						text = text.Substring(bulletText.Length + BulletEndTag.Length);

						// The leading space Run separates the text from the bullet. The item also
						// copies the host's wrapping and font so it matches the surrounding text.
						var container = new TextBlock(new Run { Text = " " })
						{
							TextWrapping = AssociatedObject.TextWrapping,
							FontSize = AssociatedObject.FontSize,
							FontFamily = AssociatedObject.FontFamily,
						};
						// Item content is parsed recursively, so it may contain bold text, links
						// or a nested list.
						ParseText(container.Inlines, bulletText);

						// define the visual appearance of the bullet
						var bullet = new Ellipse
						{
							Height = 4,
							Width = 4
						};
						// The fill follows the "TextBrush" resource dynamically, so a change to
						// that resource recolours existing bullets.
						bullet.SetResourceReference(Shape.FillProperty, "TextBrush");

						var bulletDecorator = new BulletDecorator
						{
							Bullet = bullet,
							Child = container,
							Margin = new Thickness(0, 4, 0, 0)
						};

						// This ensures each bullet starts on its own line.
						if (!AssociatedObject.Text.EndsWith(Environment.NewLine))
						{
							inlines.Add(Environment.NewLine);
						}

						inlines.Add(bulletDecorator);
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}

				text = text.TrimStart(_whiteSpaceArray);
			}

			// The loop stops only when the text starts with </ul>, so this removes exactly that
			// closing tag.
			text = text.Substring(BulletListEndTag.Length);
			return true;
		}

		/// <summary>
		/// Returns one inline and advances text past it. Null means a bold or link tag is
		/// malformed: a missing closing tag, or empty content.
		/// </summary>
		private Inline ParseNextTextSegment(ref string text)
		{
			if (text.StartsWith(BoldStartTag))
			{
				text = text.Substring(BoldStartTag.Length);

				int boldEndIndex = text.IndexOf(BoldEndTag, StringComparison.Ordinal);
				// Example: "<b>Hi</b> there" produces a SemiBold Run "Hi" and leaves " there".
				// "<b></b>" gives index 0 and fails.
				if (boldEndIndex > 0)
				{
					var boldText = text.Substring(0, boldEndIndex);
					text = text.Substring(boldText.Length + BoldEndTag.Length);

					return new Run(boldText) { FontWeight = FontWeights.SemiBold };
				}

				return null;
			}

			if (text.StartsWith(LinkStartOpenTag))
			{
				text = text.Substring(LinkStartOpenTag.Length);

				int urlEndIndex = text.IndexOf(LinkStartCloseTag, StringComparison.Ordinal);
				if (urlEndIndex > 0)
				{
					var url = text.Substring(0, urlEndIndex);
					text = text.Substring(url.Length + LinkStartCloseTag.Length);

					int linkEndIndex = text.IndexOf(LinkEndTag, StringComparison.Ordinal);
					if (linkEndIndex > 0)
					{
						var linkText = text.Substring(0, linkEndIndex);
						text = text.Substring(linkText.Length + LinkEndTag.Length);

						// The command is read at parse time, so links that already exist keep the
						// old command until Text changes again.
						return new Hyperlink(new Run(linkText))
						{
							Command = HyperlinkCommand,
							CommandParameter = url
						};
					}
				}

				return null;
			}

			// Plain text runs up to the next '<'. If '<' is at index 0 (an unknown tag) or absent,
			// the whole remainder becomes one literal Run, so "<i>x</i><b>y</b>" shows all of its
			// tags as text.
			int nextTagIndex = text.IndexOf("<", StringComparison.Ordinal);
			if (nextTagIndex > 0)
			{
				string plainText = text.Substring(0, nextTagIndex);
				text = text.Substring(plainText.Length);
				return new Run(plainText);
			}
			else
			{
				var run = new Run(text);
				text = string.Empty;
				return run;
			}
		}
	}
}
