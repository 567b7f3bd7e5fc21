/*
 * Covers three editor helpers without showing any window. The popup builder test builds a
 * three-level tree of placeholder prototypes. It checks that CPlaceholdersPopupBuilder2.Create
 * turns containers into drop-down ribbon buttons filled recursively and turns placeholders into
 * buttons tagged with an insert command. The dynamic texts test checks that texts from a config
 * implementing IEditorStartupConfigTexts replace the built-in defaults. The undo manager tests
 * drive a TextControl through plain-text loads and snapshots, then check the text, the caret and
 * the stack limit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.Common.UndoManager;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using FluentUI;
using TXTextControl;
using Xunit;

namespace Tests.EditorCommon
{
	public class CPlaceholdersPopupBuilder2Tests
	{
		/// <summary>
		/// A list of placeholders that also has a name and nested containers, which is what the
		/// builder reads from IPlaceholdersPrototypes. FindPlaceholderByName matches on DisplayName
		/// and gives null when nothing matches.
		/// </summary>
		private class CPrototypes : List<IPlaceholderDesc>, IPlaceholdersPrototypes
		{
			public CPrototypes(string strName, params IPlaceholderDesc[] placeholders) : base(placeholders)
			{
				Name = strName;
				Containers = new List<IPlaceholdersPrototypes>();
			}
			public string Name { get; private set; }
			public List<IPlaceholdersPrototypes> Containers { get; private set; }
			public IEnumerable<IPlaceholdersPrototypes> SubContainers { get { return Containers; } }
			public IPlaceholderDesc FindPlaceholderByName(string strName) { return this.FirstOrDefault(p => p.DisplayName == strName); }
		}

		/// <summary>
		/// A placeholder that also supplies a context menu image, to show that such a placeholder
		/// gets a SmallImage on its button.
		/// </summary>
		private class CPicturedPlaceholder : CPlaceholderSenderProperty, IPlaceholderDescPresentation
		{
			public CPicturedPlaceholder() : base("Photo") { }
			public Image ContextMenuImage { get { return SystemIcons.Information.ToBitmap(); } }
		}

		[Fact]
		public void ContainersBecomeDropDownsFilledRecursively()
		{
			CPlaceholderMessageSubject subject = new CPlaceholderMessageSubject();
			CPlaceholderSenderProperty name = new CPlaceholderSenderProperty("Name");
			CPrototypes links = new CPrototypes("Links", new CPicturedPlaceholder());
			CPrototypes sender = new CPrototypes("Sender", name);
			sender.Containers.Add(links);
			CPrototypes root = new CPrototypes("Root", subject);
			root.Containers.Add(sender);
			List<object> clicked = new List<object>();

			RibbonItemCollection items = CPlaceholdersPopupBuilder2.Create(root, (s, e) => clicked.Add(s));

			// The subject placeholder shows its display name, 'Message Subject'. The Sender
			// container becomes a drop-down listing its placeholder and then its nested container.
			Assert.Equal(new[] { "Sender", "Message Subject" }, items.Select(b => b.Text));
			Assert.Equal(RibbonButtonStyle.DropDown, items[0].Style);
			Assert.Equal(new[] { "Name", "Links" }, items[0].DropDownItems.Select(b => b.Text));
			// The Links container inside Sender becomes its own drop-down holding the single
			// pictured placeholder. That button gets a SmallImage, while the plain Name button
			// does not.
			RibbonButton photo = items[0].DropDownItems[1].DropDownItems.Single();
			Assert.NotNull(photo.SmallImage);
			Assert.Null(items[0].DropDownItems[0].SmallImage);
			// Each placeholder button's Tag is a CCmdInsertPlaceholder holding the very prototype
			// object given, checked by reference.
			Assert.Same(name, ((CCmdInsertPlaceholder)items[0].DropDownItems[0].Tag).PlaceholderDescPrototype);
			Assert.Same(subject, ((CCmdInsertPlaceholder)items[1].Tag).PlaceholderDescPrototype);

			// Only placeholder buttons call the handler, with the button as sender. Clicking the
			// Sender drop-down adds nothing, so the list ends with two entries in click order.
			items[1].PerformClick();
			photo.PerformClick();
			items[0].PerformClick();
			Assert.Equal(new object[] { items[1], photo }, clicked);

			// A null root gives an empty collection, even with a null click handler.
			Assert.Empty(CPlaceholdersPopupBuilder2.Create(null, null));
		}
	}

	public class CDynamicTextsTests
	{
		/// <summary>
		/// Returns null or fixed values for everything and offers no custom texts, so every text
		/// keeps its default.
		/// </summary>
		private class CConfig : IEditorStartupConfig
		{
			public CDisclaimerTemplatesHtml TemplatesHtml { get { return null; } }
			public CDisclaimerTemplatesPureText TemplatesPureText { get { return null; } }
			public CDisclaimerTemplatesRTF TemplatesRtf { get { return null; } }
			public bool InfoLabelsVisible { get; set; }
			public bool ShowPreviewButton { get; set; }
			public bool EnableInsertPictures { get { return true; } }
			public bool SignaturesPanelVisible { get; set; }
			public bool RTFEnabled { get; set; }
			public bool PlainTextEnabled { get; set; }
			public IPlaceholdersPrototypes PlaceholdersPrototypesHtml { get { return null; } }
			public IPlaceholdersPrototypes PlaceholdersPrototypesRTF { get { return null; } }
			public IPlaceholdersPrototypes PlaceholdersPrototypesPureText { get { return null; } }
			public EnumMailFormat EditorStartupFormat { get { return EnumMailFormat.formatHtml; } }
			public IServiceCommonConfig CommonConfig { get { return null; } }
			public IEditorStartupConfigUrls Urls { get { return null; } }
			public IEditorRuleInfo RuleInfo { get { return null; } }
		}

		private class CConfigWithTexts : CConfig, IEditorStartupConfigTexts
		{
			/// <summary>
			/// Supplies a text for the main window caption only. For every other id it reports
			/// false, which leaves that text at its default.
			/// </summary>
			public bool GetEditorCustomizableText(EnumEditorCustomizableTexts textId, out string strText)
			{
				strText = (textId == EnumEditorCustomizableTexts.textMainWindowCaption) ? "My Editor" : null;
				return strText != null;
			}
		}

		[Fact]
		public void OverridesFromTheConfigWinOverTheDefaults()
		{
			CDynamicTexts texts = new CDynamicTexts();
			// Without the texts interface, ProductName is the built-in default.
			texts.Initialize(new CConfig());
			Assert.Equal("Signature/Disclaimer Template Editor", texts.ProductName);

			// Initialize can run again on the same instance, and the second config's caption
			// becomes ProductName. Ids the config does not supply keep their defaults: the library
			// caption keeps its text, and the top panel title's default is empty.
			texts.Initialize(new CConfigWithTexts());
			Assert.Equal("My Editor", texts.ProductName);
			Assert.Equal("Library", texts.GetText(EnumEditorCustomizableTexts.textLibraryCaption));
			Assert.Equal("", texts.GetText(EnumEditorCustomizableTexts.textTopEditorPanelTitle));
		}
	}

	public class CUndoManagerTests
	{
		private static string Text(TextControl tx)
		{
			string strText;
			// Reads the control's whole content as plain text.
			tx.Save(out strText, StringStreamType.PlainText);
			return strText;
		}

		private static void Type(TextControl tx, string strText)
		{
			// Replaces the whole content rather than appending, then puts the caret at the end, so
			// the next snapshot records both the text and the caret position.
			tx.Load(strText, StringStreamType.PlainText);
			tx.Selection.Start = strText.Length;
		}

		[Fact]
		public void UndoAndRedoRestoreTextAndCaret()
		{
			TextControl tx = new TextControl();
			CUndoManager undo = new CUndoManager(tx);
			Type(tx, "one");
			// The test expects these two pushes with no change between them to give a single undo
			// step holding 'one' with the caret at 3.
			undo.PushOnUndoStack();
			undo.PushOnUndoStack();
			Type(tx, "one two");

			// Undo restores the snapshot's text and caret (3, the end of 'one') and makes the
			// later state available to Redo.
			undo.Undo();
			Assert.Equal("one", Text(tx));
			Assert.Equal(3, tx.Selection.Start);
			Assert.False(undo.CanUndo);
			Assert.True(undo.CanRedo);

			undo.Redo();
			Assert.Equal("one two", Text(tx));
			Assert.Equal(7, tx.Selection.Start);
			Assert.True(undo.CanUndo);
			Assert.False(undo.CanRedo);

			// A push after an undo clears the redo side, so Redo then has nothing to restore and
			// the text stays as typed.
			undo.Undo();
			undo.PushOnUndoStack();
			Type(tx, "one three");
			Assert.False(undo.CanRedo);
			undo.Redo();
			Assert.Equal("one three", Text(tx));
		}

		[Fact]
		public void TheOldestSnapshotsGoPastTheStackLimit()
		{
			TextControl tx = new TextControl();
			CUndoManager undo = new CUndoManager(tx);
			// 150 snapshots, of the texts '0' through '149'.
			for (int i = 0; i < 150; i++)
			{
				Type(tx, i.ToString());
				undo.PushOnUndoStack();
			}

			int iUndone = 0;
			for (; undo.CanUndo; iUndone++)
				undo.Undo();
			// Only 101 undo steps remain, and the last one lands on '49': the oldest 49 snapshots,
			// '0' to '48', were dropped once the stack passed its limit.
			Assert.Equal(101, iUndone);
			Assert.Equal("49", Text(tx));
		}
	}
}
