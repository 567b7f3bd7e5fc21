/*
 * Runs one message through the rules processor the way the mail-server agent does. It builds a
 * single rule in code from the sample templates and loads the message. It then asks CRulesFinder
 * for the rules that apply to the whole message and runs one format-specific inserter for each
 * insert-disclaimer action. Last, it prints the trace, the new body, any attached pictures and the
 * log path. The context must exist before the finder, since both the finder and the inserters take
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using AD;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Actions;
using ER.Shared.RulesProcessor.Conditions;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Trace;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Conditions;
using ER.Shared.Placeholders.Utils;
using TXTextControl;

namespace Example
{
	/// <summary>
	/// Does with the rules processor what the mail-server agent does: finds the rules that apply
	/// to a message, inserts the disclaimers of their actions, and shows the trace and the new body.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			// Exactly one argument, the message file, is accepted; anything else prints usage and
			// exits with 1.
			if (args.Length != 1)
			{
				Console.Error.WriteLine("Usage: Example <message file>, e.g. samples/reply.html.msg");
				return 1;
			}

			// users.txt, example.log and the templates are looked up next to the executable, while
			// the message path is taken relative to the current directory.
			string strBaseDir = AppDomain.CurrentDomain.BaseDirectory;
			CExampleMessage message = CExampleMessage.Load(args[0]);
			CExampleContext context = new CExampleContext(Path.Combine(strBaseDir, "users.txt"), Path.Combine(strBaseDir, "example.log"));

			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(CreateSalesRule(Path.Combine(strBaseDir, "templates")));

			CRulesFinder finder = new CRulesFinder(context, new CExecutorConditions(context), null);
			foreach (CRuleDesc rule in finder.FindRulesWithoutSplittingMessage(rules, message))
			{
				foreach (IRuleActionDesc action in rule.Actions)
				{
					// Actions of other kinds are skipped.
					CRuleActionInsertDisclaimer actionInsert = action as CRuleActionInsertDisclaimer;
					if (actionInsert != null)
						CreateInserter(context, actionInsert, message).Proceed();
				}
			}

			Console.WriteLine("Trace:");
			foreach (CTraceItemRule item in message.ProcessingTrace)
			{
				Console.WriteLine("  rule '{0}': conditions met {1}, exceptions met {2}, selected {3}",
					item.Name, item.TreeConditions.Succeeded, item.TreeExceptions.Succeeded, item.SelectedForProcessing);
			}
			Console.WriteLine();
			Console.WriteLine("Body:");
			Console.WriteLine(message.Body);
			// Pictures the inserters added through the message's Attachments show up here, because
			// Images is the same list.
			foreach (CContentAttachmentDesc image in message.Images)
				Console.WriteLine("Attached picture {0}: {1}", image.ContentID, image.FilePath);
			Console.WriteLine();
			Console.WriteLine("Log: {0}", Path.Combine(strBaseDir, "example.log"));
			return 0;
		}

		private static CDisclaimerInserter CreateInserter(IRulesProcessorContext context, CRuleActionInsertDisclaimer action, CExampleMessage message)
		{
			// HTML and RTF bodies have their own inserters; every other format is treated as plain
			// text.
			switch (message.Format)
			{
				case EnumMailFormat.formatHtml:
					return new CDisclaimerInserterHtml(context, action, message);
				case EnumMailFormat.formatRtf:
					return new CDisclaimerInserterRtf(context, action, message);
				default:
					return new CDisclaimerInserterPureText(context, action, message);
			}
		}

		/// <summary>
		/// One rule: senders of the sales department get the signature at the bottom, right after
		/// their reply text, unless it is there already.
		/// </summary>
		private static CRuleDesc CreateSalesRule(string strTemplatesDir)
		{
			CRuleDesc rule = new CRuleDesc();
			rule.Name = "Sales signature";
			// The rule's only condition compares the sender's department property with "Sales"
			// using the Contains comparison.
			rule.Conditions.Add(new CRuleConditionDescSenderADProperty("department",
				new ADPropertyCompareCriterion(new ADValueString("Sales"), EnumComparsionType.ct_Contains)));

			CRuleActionInsertDisclaimer action = new CRuleActionInsertDisclaimer();
			action.HtmlTemplates.Bottom.Visible = true;
			action.HtmlTemplates.Bottom.TemplateFilePath = Path.Combine(strTemplatesDir, "signature.htm");
			// Turns each {Name} marker into the placeholder span the editor would save. The span's
			// alt carries the field's blob and its text keeps the braces, so "{Message Subject}"
			// becomes a span whose alt is the blob of CPlaceholderMessageSubject and whose text is
			// "{Message Subject}". Nested braces are not matched.
			action.HtmlTemplates.Bottom.TemplateText = Regex.Replace(File.ReadAllText(action.HtmlTemplates.Bottom.TemplateFilePath), @"\{([^{}]+)\}",
				m => string.Format("<span class=\"placeholder\" alt=\"{0}\">{{{1}}}</span>", CPlaceholderHelper.PlaceholderToBlob(FindPlaceholder(m.Groups[1].Value)), m.Groups[1].Value));
			action.TextTemplates.Bottom.Visible = true;
			// Plain text takes the parser-ready form, with each marker replaced by the token
			// CParserPureText.MakeToken makes for its placeholder.
			action.TextTemplates.Bottom.ParserReadyTemplateText = Regex.Replace(File.ReadAllText(Path.Combine(strTemplatesDir, "signature.txt")), @"\{([^{}]+)\}",
				m => CParserPureText.MakeToken(FindPlaceholder(m.Groups[1].Value)));
			action.RtfTemplates.Bottom.Visible = true;
			// RTF markers become text fields instead; see RtfWithFields.
			action.RtfTemplates.Bottom.TemplateText = RtfWithFields(File.ReadAllText(Path.Combine(strTemplatesDir, "signature.rtf")));
			action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText;
			action.Options.Bottom.DoNotInsertIfAlreadyExists = true;
			rule.Actions.Add(action);
			return rule;
		}

		/// <summary>
		/// The sample templates mark a field as {Name}; the editor saves it as a placeholder span
		/// (HTML), a token (plain text) or a text field (RTF) carrying the field's blob.
		/// </summary>
		private static IPlaceholderDesc FindPlaceholder(string strName)
		{
			// Names other than the two listed become sender-property placeholders, so {department}
			// reads the sender's department property.
			switch (strName)
			{
				case "Web Page as Link":
					return new CPlaceholderSenderWebPageAsLink();
				case "Message Subject":
					return new CPlaceholderMessageSubject();
				default:
					return new CPlaceholderSenderProperty(strName);
			}
		}

		private static string RtfWithFields(string strRtf)
		{
			using (ServerTextControl control = new ServerTextControl(""))
			{
				// The control is created before anything is loaded into it.
				control.Create();
				control.Load(strRtf, StringStreamType.RichTextFormat);
				// the markers are replaced from the last, so the earlier ones keep their positions
				MatchCollection markers = Regex.Matches(control.Text, @"\{([^{}]+)\}");
				for (int i = markers.Count - 1; i >= 0; i--)
				{
					control.Selection.Start = markers[i].Index;
					control.Selection.Length = markers[i].Length;
					// Deletes the marker, for example the 7 characters of "{title}" at index 10,
					// so the field can take its place.
					control.Selection.Text = string.Empty;
					TextField field = new TextField();
					field.Text = markers[i].Value;
					field.Name = CPlaceholderHelper.PlaceholderToBlob(FindPlaceholder(markers[i].Groups[1].Value));
					// The field goes where the marker began. It shows the marker text, and its
					// Name carries the placeholder blob.
					control.InputPosition = new InputPosition(markers[i].Index);
					control.TextFields.Add(field);
				}
				string strResult;
				// The result is the RTF string with the fields in it, which becomes the RTF
				// template text.
				control.Save(out strResult, StringStreamType.RichTextFormat);
				return strResult;
			}
		}
	}
}
