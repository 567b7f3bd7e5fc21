using System;
using System.Collections.Generic;
using C2TextProcessingEx;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using ER.Shared.RulesProcessor.Parser;
using TXTextControl;

namespace ER.Shared.RulesProcessor.RTF
{
	public enum EnumInsertPosition
	{
		AtTheBeginning,
		AtTheEnd
	}

	/// <summary>
	/// Edits one RTF document through TXTextControl.ServerTextControl. All work is done on the
	/// CTXTextControlCaller's thread, where the control was created, within its time limit.
	/// </summary>
	public class CRtfProcessor : IDisposable
	{
		private ServerTextControl m_control;
		private CTXTextControlCaller m_caller;

		public CRtfProcessor()
		{
			m_caller = new CTXTextControlCaller();
			m_caller.ExecuteAction(delegate(object param)
			{
				m_control = new ServerTextControl("YOUR-TX-LICENSE-KEY");
				m_control.Create();
				return null;
			}, null);
		}

		/// <summary>
		/// Replaces the document with the RTF.
		/// </summary>
		public void PutRTF(string strRtf)
		{
			m_caller.ExecuteAction(delegate(object param)
			{
				m_control.Load((string)param, StringStreamType.RichTextFormat);
				return null;
			}, strRtf);
		}

		public string GetRTF()
		{
			m_caller.ExecuteAction(delegate(object param)
			{
				string strRtf;
				m_control.Save(out strRtf, StringStreamType.RichTextFormat);
				return strRtf;
			}, null);
			return (string)m_caller.ReturnValue;
		}

		/// <summary>
		/// The document's text; its positions are the ones InsertRTF takes.
		/// </summary>
		public string GetText()
		{
			m_caller.ExecuteAction(param => m_control.Text, null);
			return (string)m_caller.ReturnValue;
		}

		public void InsertRTF(EnumInsertPosition position, string strRtf)
		{
			InsertRTF(position, strRtf, false);
		}

		/// <summary>
		/// With bMultiDisclaimer a line break separates the inserted RTF from the body: after it at
		/// the beginning, before it at the end.
		/// </summary>
		public void InsertRTF(EnumInsertPosition position, string strRtf, bool bMultiDisclaimer)
		{
			if (position == EnumInsertPosition.AtTheBeginning)
				Insert(0, strRtf, false, bMultiDisclaimer);
			else
				Insert(int.MaxValue, strRtf, bMultiDisclaimer, false);
		}

		/// <summary>
		/// Inserts at a text position; with bMultiDisclaimer a line break goes before the RTF.
		/// </summary>
		public void InsertRTF(int iPosition, string strRtf, bool bMultiDisclaimer)
		{
			Insert(iPosition, strRtf, bMultiDisclaimer, false);
		}

		private void Insert(int iPosition, string strRtf, bool bBreakBefore, bool bBreakAfter)
		{
			m_caller.ExecuteAction(delegate(object param)
			{
				m_control.Selection.Start = iPosition;
				if (bBreakBefore)
					m_control.Selection.Text = "\n";
				m_control.Selection.Load(strRtf, StringStreamType.RichTextFormat);
				if (bBreakAfter)
					m_control.Selection.Text = "\n";
				return null;
			}, null);
		}

		/// <summary>
		/// Replaces each field carrying a placeholder by the placeholder's value. The attachment
		/// file name fields take the message's processed attachments in order, empty when none is
		/// left. A range opened by an RT open tag and closed by an RT close tag is dropped whole
		/// when a field in it came out empty.
		/// </summary>
		public void ReplacePlaceHolders(CParserParams sParams, IPlaceholderValueCalculator placeholdersCalculator)
		{
			IPlaceholderValueCalculator calculator = placeholdersCalculator ?? new CPlaceholderValueCalculator(sParams);
			m_caller.ExecuteAction(delegate(object param)
			{
				List<CRtfPlaceholderEx> placeholders = new List<CRtfPlaceholderEx>();
				IEnumerator<IProcessedAttachment> attachments = null;
				foreach (TextField field in m_control.TextFields)
				{
					IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(field.Name);
					if (placeholder == null)
						continue;
					calculator.Proceed(placeholder);
					IPlaceholderValue value = calculator.Result;
					CPlaceholderValueString marker = value as CPlaceholderValueString;
					if (marker != null && marker.Text == CPlaceholderValueCalculator.ATTACHMENT_FILENAME_MARKER)
					{
						if (attachments == null)
							attachments = sParams.Message.ProcessedAttachments.GetEnumerator();
						value = new CPlaceholderValueString(attachments.MoveNext() ? attachments.Current.FileName : string.Empty);
					}
					placeholders.Add(new CRtfPlaceholderEx(field, placeholder, value));
				}

				// drop the ranges whose fields came out empty, the later ones first
				List<CRtfPlaceholderRange> ranges = FindRanges(placeholders);
				for (int i = ranges.Count - 1; i >= 0; i--)
				{
					if (!ranges[i].IsEmpty || !HasField(ranges[i].OpeningPlaceholder.Field))
						continue;
					TextField fieldOpening = ranges[i].OpeningPlaceholder.Field;
					TextField fieldClosing = ranges[i].ClosingPlaceholder.Field;
					m_control.Selection.Start = fieldOpening.Start;
					m_control.Selection.Length = fieldClosing.Start + fieldClosing.Length - fieldOpening.Start;
					m_control.Selection.Text = string.Empty;
				}

				for (int i = placeholders.Count - 1; i >= 0; i--)
				{
					if (HasField(placeholders[i].Field))
						PutValue(placeholders[i]);
				}
				return null;
			}, null);
		}

		/// <summary>
		/// Pairs each RT open tag with the close tag that ends it; a range is empty when a field
		/// inside it, in a nested range too, has an empty value.
		/// </summary>
		private static List<CRtfPlaceholderRange> FindRanges(List<CRtfPlaceholderEx> placeholders)
		{
			List<CRtfPlaceholderRange> ranges = new List<CRtfPlaceholderRange>();
			Stack<CRtfPlaceholderRange> open = new Stack<CRtfPlaceholderRange>();
			foreach (CRtfPlaceholderEx placeholder in placeholders)
			{
				if (placeholder.Placeholder is CPlaceholderRtOpenTag)
				{
					open.Push(new CRtfPlaceholderRange(placeholder));
				}
				else if (placeholder.Placeholder is CPlaceholderRtCloseTag)
				{
					if (open.Count == 0)
						continue;
					CRtfPlaceholderRange range = open.Pop();
					range.ClosingPlaceholder = placeholder;
					ranges.Add(range);
					if (range.IsEmpty && open.Count > 0)
						open.Peek().IsEmpty = true;
				}
				else if (placeholder.IsEmpty && open.Count > 0)
				{
					open.Peek().IsEmpty = true;
				}
			}
			ranges.Sort((x, y) => x.OpeningPlaceholder.Field.Start.CompareTo(y.OpeningPlaceholder.Field.Start));
			return ranges;
		}

		private bool HasField(TextField field)
		{
			foreach (TextField item in m_control.TextFields)
			{
				if (item == field)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Text replaces the field as text, RTF or HTML as its format says; a picture is loaded
		/// from its file.
		/// </summary>
		private void PutValue(CRtfPlaceholderEx placeholder)
		{
			m_control.Selection.Start = placeholder.Field.Start;
			m_control.Selection.Length = placeholder.Field.Length;

			CPlaceholderValueImage image = placeholder.Value as CPlaceholderValueImage;
			CPlaceholderValueString value = placeholder.Value as CPlaceholderValueString;
			if (image != null)
				m_control.Selection.Load(string.Format("<img src=\"{0}\">", image.ImagePath), StringStreamType.HTMLFormat);
			else if (value != null && value.Format == EnumMailFormat.formatRtf)
				m_control.Selection.Load(value.Text, StringStreamType.RichTextFormat);
			else if (value != null && value.Format == EnumMailFormat.formatHtml)
				m_control.Selection.Load(value.Text, StringStreamType.HTMLFormat);
			else
				m_control.Selection.Text = (value != null) ? value.Text : string.Empty;
		}

		/// <summary>
		/// The control is disposed on its own thread first, then that thread's caller.
		/// </summary>
		public void Dispose()
		{
			m_caller.ExecuteAction(delegate(object param)
			{
				m_control.Dispose();
				return null;
			}, null);
			m_caller.Dispose();
		}
	}
}
