/*
 * Converts documents between HTML, TX Text Control stream formats and plain text with a
 * ServerTextControl, keeping placeholders intact through each conversion. Before the control
 * converts anything, placeholders are swapped for fresh GUID strings. Afterwards each GUID is
 * found and replaced either by a read-only TextField that holds the serialized placeholder or by
 * generated HTML. Each public method creates, uses and disposes its own control, so no state is
 * shared between calls. When HTML is saved, inline base64 images are written to files by
 * PicturesEvaluator and their src is pointed at those files.
 */
using C2Common;
using C2HtmlEditor.Common.HTML.Parser;
using C2HtmlEditorSupport;
using Common;
using ER.Shared.Html;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TXTextControl;

namespace C2HtmlEditor.Common
{
	public class CConverter
	{
		/// <summary>
		/// Passes an empty base URL, so image paths in strHtml are left as they are before loading.
		/// </summary>
		public static string ConvertFromHtmlToTxControlFormat(string strHtml, StringStreamType targetFormat)
		{
			return ConvertFromHtmlToTxControlFormat(strHtml, targetFormat, String.Empty);
		}
        /// <summary>
        /// Parses strHtml into fragments and rebuilds it with GUID markers in place of
        /// placeholders. It converts the result through targetFormat and then puts each placeholder
        /// back as a read-only TextField. The returned string is always RTF, whatever targetFormat
        /// is. targetFormat only decides the intermediate round trip and whether character
        /// formatting is reset.
        /// </summary>
        public static string ConvertFromHtmlToTxControlFormat(string strHtml, StringStreamType targetFormat, string strBaseUrl)
        {
            CHtmlParser htmlParser = new CHtmlParser();
            IEnumerable<ITextFragment> htmlFragments = htmlParser.Proceed(strHtml);

            Dictionary<string, IPlaceholderDesc> otherFormatPlaceholders = new Dictionary<string, IPlaceholderDesc>();
            StringBuilder htmlText = new StringBuilder();
            foreach (ITextFragment fragment in htmlFragments)
            {
                if (fragment is CTextFragmentPlaceholder)
                {
                    CTextFragmentPlaceholder placeholderFragment = (CTextFragmentPlaceholder)fragment;
                    IPlaceholderDesc placeholderDesc = CPlaceholderHelper.PlaceholderFromBlob(placeholderFragment.Blob);
                    // Only placeholders that exist in the pure-text format are kept; any other
                    // placeholder fragment is skipped and leaves no text behind.
                    if (placeholderDesc.ExistInFormat(global::Common.EnumMailFormat.formatPureText))
                    {
                        // A GUID string is plain text that passes through loading and the format
                        // round trip and will not collide with real content; the dictionary maps
                        // it back to its placeholder.
                        String key = Guid.NewGuid().ToString();
                        otherFormatPlaceholders.Add(key, placeholderDesc);
                        htmlText.Append(key);
                    }
                    continue;
                }
                // Other fragments are appended as their raw value, so the rebuilt HTML differs
                // from the input only at placeholders.
                htmlText.Append(fragment.Value);
            }
            strHtml = htmlText.ToString();

            using (ServerTextControl control = new ServerTextControl("YOUR_TX_LICENSE_KEY"))
            {
                // Image rewriting runs only when a base URL is given; relative image paths are
                // then made absolute against it before the control loads the HTML.
                if (!String.IsNullOrEmpty(strBaseUrl))
                {
                    // Remove HtmlEditor.ImageWeb
                    strHtml = C2Common.CHtmlHelpers.RemoveWebImage(strHtml);

                    // Replace image URLs with local absolute path
                    strHtml = C2Common.CHtmlHelpers.ReplaceImagesPathToAbsolute(strHtml, strBaseUrl);
                }

                control.Create();
                control.Load(strHtml, StringStreamType.HTMLFormat);

                //convert the input...
                SaveSettings objSaveSettings = new SaveSettings();
                // Images are embedded in the saved data instead of being written as separate
                // files.
                objSaveSettings.ImageSaveMode = ImageSaveMode.SaveAsData;

                string tmp = String.Empty;
                // Converting to targetFormat and reloading means the fields below are added to the
                // already converted document rather than to the HTML one.
                control.Save(out tmp, targetFormat, objSaveSettings);

                // try reload that and insert the placeholder ...
                control.Clear();
                control.Load(tmp, targetFormat);


                // Field IDs start at 1 and grow only for markers actually found, in dictionary
                // order; a marker lost in conversion gets no field and uses no ID.
                int i = 0;
                foreach (KeyValuePair<string, IPlaceholderDesc> pair in otherFormatPlaceholders)
                {
                    String findKey = pair.Key;
                    IPlaceholderDesc placeholderDesc = pair.Value;
                    // When found, the marker is selected; clearing the selection text removes it,
                    // and the new field is inserted at that same position.
                    int ipos = control.Find(findKey);
                    if (ipos >= 0)
                    {
                        control.Selection.Text = String.Empty;
                        TextField field = new TextField();
                        field.Editable = false;
                        field.DoubledInputPosition = true;
                        field.ShowActivated = true;
                        field.ID = ++i;
                        // The visible text is the display name in braces, e.g. {FirstName}. Name
                        // carries the serialized placeholder, which the other conversions read
                        // back with PlaceholderFromBlob.
                        field.Text = "{" + placeholderDesc.DisplayName + "}";
                        field.Name = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
                        control.InputPosition = new InputPosition(ipos);
                        control.TextFields.Add(field);
                    } 
                }
                string ret = String.Empty;
                // For a plain-text target, bold, italic, strikeout, underline and both colours are
                // cleared over the whole document; other targets keep their formatting.
                if (targetFormat == StringStreamType.PlainText)
                {
                    control.SelectAll();
                    control.Selection.Bold = false;
                    control.Selection.Italic = false;
                    control.Selection.Strikeout = false;
                    control.Selection.TextBackColor = Color.Empty;
                    control.Selection.ForeColor = Color.Empty;
                    control.Selection.Underline = FontUnderlineStyle.None;
                }
                control.Save(out ret, StringStreamType.RichTextFormat, objSaveSettings);
                return ret;
            }
        }
        /// <summary>
        /// Function makes conversion from TX Control supported format to Html Format
        /// </summary>
        /// <param name="strSource">Source text ( has to be in format mentioned in next argument</param>
        /// <param name="sourceFormat">Text control stream format of source text</param>
        /// <returns>Returns converted as string</returns>
        public static string ConvertFromTxControlToHtmlFormat(string strSource, StringStreamType sourceFormat)
        {
            return ConvertFromTxControlToHtmlFormat(strSource, sourceFormat, string.Empty);
        }
        /// <summary>
        /// Sets each TextField's text to a GUID, saves the body as HTML, then replaces each GUID
        /// with HTML generated from that field's placeholder blob. Doing the replacement on the
        /// saved string puts the markup into the output as written, instead of as field text passed
        /// through the HTML writer. Embedded pictures are then moved out to files relative to
        /// strBaseUrl.
        /// </summary>
        public static string ConvertFromTxControlToHtmlFormat(string strSource, StringStreamType sourceFormat, string strBaseUrl)
        {
            Dictionary<string, string> replacesHash = new Dictionary<string, String>();

            using(ServerTextControl control = new ServerTextControl("YOUR_TX_LICENSE_KEY"))
            {
                control.Create();
                control.Load(strSource, sourceFormat);

                CControlHtmlDesignViewSupport supp = new CControlHtmlDesignViewSupport();
                
                for (int i = 0; i<control.TextFields.Count; ++i)
                {
                    TextField field = control.TextFields[i];

                    string nameData = field.Name;
                    IPlaceholderDesc placeholderDesc = CPlaceholderHelper.PlaceholderFromBlob(nameData);
                    
                    string htmlText = "";
                    // Rich-text open and close tag placeholders get their own markup; any other
                    // field is rendered as a regular placeholder with its display name.
                    if (placeholderDesc is CPlaceholderRtOpenTag)
                    {
                        htmlText = supp.GenerateRtOpenTagHtmlCode(nameData);
                    }
                    else if (placeholderDesc is CPlaceholderRtCloseTag)
                    {
                        htmlText = supp.GenerateRtCloseTagHtmlCode(nameData);
                    }
                    else 
                    {
                        htmlText = supp.GeneratePlaceholderHtmlCode(placeholderDesc.DisplayName, nameData);
                    }

                    string key = (Guid.NewGuid()).ToString();
                    replacesHash.Add(key, htmlText);
                    field.Text = key;
                }

                string strHtml = "";
                SaveSettings objSaveSettings = new SaveSettings();
                // The surrounding document markup is left out, and images stay inline as base64
                // data for the regex below to pick up.
                objSaveSettings.HTMLBodyOnly = true;
                objSaveSettings.ImageSaveMode = ImageSaveMode.SaveAsData;

                control.Save(out strHtml, StringStreamType.HTMLFormat, objSaveSettings);

                foreach (KeyValuePair<string, string> pair in replacesHash)
                {
                        // Each GUID belongs to exactly one field, so each replacement turns one
                        // field into its own HTML.
                        strHtml = strHtml.Replace(pair.Key, pair.Value);
                }

				// Let's save the pictures
				Regex regex = new Regex(@"<img\s*src=""data:image/(?<format>\w+);base64,(?<data>[^""]*)""", RegexOptions.IgnoreCase);
				// The pattern matches only img tags whose src is the first attribute and holds a
				// base64 data URI; each match is handed to PicturesEvaluator, which returns the
				// tag with src rewritten.
				strHtml = regex.Replace(strHtml, delegate(Match match) 
				{ 
					return PicturesEvaluator(match, strBaseUrl);
				} );
				
				return strHtml;
            }
        }

		/// <summary>
		/// Decodes one inline image, writes it to a new file in an Images folder and returns the
		/// tag with src pointing at that file. With strBaseUrl C:\Sig\page.htm and format png, the
		/// folder is C:\Sig\Images and the file is picture.png, or picture1.png, picture2.png and
		/// so on if those names are taken; src becomes Images\picture.png. With no base URL the
		/// folder is under the temp path and src gets the absolute file name.
		/// </summary>
		static private string PicturesEvaluator(Match match, string strBaseUrl)
		{
			Group formatGroup = match.Groups["format"];
			Group dataGroup = match.Groups["data"];
			// If either named group did not capture, the tag is returned unchanged.
			if (formatGroup != null && formatGroup.Success && dataGroup != null && dataGroup.Success)
			{
				String data = dataGroup.Value;
				String format = formatGroup.Value;

				// Invalid base64 makes FromBase64String throw, and nothing in this path catches
				// it.
				byte[] imageData = Convert.FromBase64String(data);

				bool useRelativePath = true;
				if (String.IsNullOrEmpty(strBaseUrl))
				{
					strBaseUrl = Path.GetTempPath();
					useRelativePath = false;
				}

				string imagesFolderName = "Images";
				// GetDirectoryName drops the last path segment, so strBaseUrl is read as a file
				// path and Images sits beside that file. The temp path ends in a separator, so in
				// that case Images lands inside the temp folder.
				string imagesPath = Path.Combine(Path.GetDirectoryName(strBaseUrl), imagesFolderName);
				if (!Directory.Exists(imagesPath))
                {
                    Directory.CreateDirectory(imagesPath);
                }

                string baseImageName = "picture";
                string imageName = String.Format("{0}.{1}", baseImageName, format);
                string fileName = Path.Combine(imagesPath, imageName);
                int counter = 1;
                while (File.Exists(fileName))
                {
                    imageName = String.Format("{0}{1}.{2}", baseImageName, counter, format);
                    fileName = Path.Combine(imagesPath, imageName);
                    counter++;
                }

				string relativeFileName = Path.Combine(imagesFolderName, imageName);
                // CreateNew throws if the file already exists instead of overwriting it.
                using (FileStream fs = new FileStream(fileName, FileMode.CreateNew))
                {
                    fs.Write(imageData, 0, imageData.GetLength(0));
                } 

				// Only the src attribute inside the matched tag is rewritten; the rest of the tag
				// stays as it was.
				return Regex.Replace(match.Value, @"src=""data:image/(?<format>\w+);base64,(?<data>[^""]*)""",  String.Format("src=\"{0}\"", useRelativePath ? relativeFileName : fileName));
			}
			return match.Value;
		}
        /// <summary>
        /// Function makes conversion from RTF format to pure text
        /// </summary>
		public static string ConvertFromRtfToPureTextFormat(string strRtf)
        {
			// Fields that have a pure-text form become GUID markers and all other fields are
			// removed. The document then goes through plain text and back, and the markers become
			// read-only fields again, so the RTF result has plain formatting.
			Dictionary<string, IPlaceholderDesc> plainTextPlaceholders = new Dictionary<string, IPlaceholderDesc>();

			using (ServerTextControl control = new ServerTextControl("YOUR_TX_LICENSE_KEY"))
			{
				control.Create();
				control.Load(strRtf, StringStreamType.RichTextFormat);

				CControlHtmlDesignViewSupport supp = new CControlHtmlDesignViewSupport();

				List<TextField> fieldsToRemove = new List<TextField>();
				// This loop only sets field text. Removal waits for the next loop so the
				// collection is not changed while it is being enumerated.
				foreach (TextField field in control.TextFields)
				{
					string nameData = field.Name;
					IPlaceholderDesc placeholderDesc = CPlaceholderHelper.PlaceholderFromBlob(nameData);
					if (placeholderDesc.ExistInFormat(global::Common.EnumMailFormat.formatPureText))
					{
						String key = (Guid.NewGuid()).ToString();
						plainTextPlaceholders.Add(key, placeholderDesc);
						field.Text = key;
					}
					else
					{
						fieldsToRemove.Add(field);
					}
				}

				foreach (TextField field in fieldsToRemove)
				{
					// Removing with false drops the field together with its text, so placeholders
					// without a plain-text form vanish from the output.
					control.TextFields.Remove(field, false);
				}

				string tmp = String.Empty;
				// Saving as plain text strips all formatting and field structure; the GUID markers
				// survive as ordinary text.
				control.Save(out tmp, StringStreamType.PlainText);

				control.Clear();
				control.Load(tmp, StringStreamType.PlainText);


				// Reinsertion as in ConvertFromHtmlToTxControlFormat: IDs count from 1 over found
				// markers only.
				int i = 0;
				foreach (KeyValuePair<string, IPlaceholderDesc> pair in plainTextPlaceholders)
				{
					String findKey = pair.Key;
					IPlaceholderDesc placeholderDesc = pair.Value;
					int ipos = control.Find(findKey);
					if (ipos >= 0)
					{
						control.Selection.Text = String.Empty;
						TextField field = new TextField();
						field.Editable = false;
						field.DoubledInputPosition = true;
						field.ShowActivated = true;
						field.ID = ++i;
						field.Text = "{" + placeholderDesc.DisplayName + "}";
                        field.Name = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
						control.InputPosition = new InputPosition(ipos);
						control.TextFields.Add(field);
					} 
				}

				control.SelectAll();
				control.Selection.Bold = false;
				control.Selection.Italic = false;
				control.Selection.Strikeout = false;
				// Unlike the HTML path, the text background is set to white rather than cleared.
				control.Selection.TextBackColor = Color.White;
				control.Selection.ForeColor = Color.Empty;
				control.Selection.Underline = FontUnderlineStyle.None;

				string rtf = String.Empty;
				control.Save(out rtf, StringStreamType.RichTextFormat);

				return rtf;
			}
		}
		/// <summary>
		/// Converts the RTF into RAW text
		/// </summary>
		/// <param name="input">RTF</param>
		/// <returns>Raw Text</returns>
		public static string ConvertFromRtfToRawPlainText(string input)
		{
			// Plain RTF-to-text conversion with no placeholder handling; each field comes out as
			// the text it displays.
			string strCodingOutput = string.Empty;

			using (ServerTextControl control = new ServerTextControl("YOUR_TX_LICENSE_KEY"))
			{
				control.Create();
				control.Load(input, StringStreamType.RichTextFormat);
				control.Save(out strCodingOutput, StringStreamType.PlainText);
			}
			return strCodingOutput;
		}

    }
}
