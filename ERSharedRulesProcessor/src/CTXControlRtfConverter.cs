/*
 * Wraps a TX Text Control ServerTextControl that loads plain text or RTF and reads the document
 * back as RTF or HTML. Every operation on the control, including its creation in the constructor
 * and its disposal, is passed to m_caller as a CallerAction instead of being called directly. The
 * getters read m_caller.ReturnValue right after ExecuteAction, so they depend on the caller having
 * finished the action and stored its result by then. The expected order is construct, then PutText
 * or PutRTF, then GetRTF or GetHtml, then Dispose.
 */
using System;
using Common;
using TXTextControl;
using C2Common;

namespace ER.Shared.RulesProcessor
{
    /// <summary>
    /// Этот класс используется для конвертации RTF текста в HTML.
    /// Используется компонент TXTextControl.ServerTextControl компании Text Control GnbH.
    /// </summary>
    public class CTXControlRtfConverter : IDisposable
    {
        /// <summary>
        /// Created inside the caller action started by the constructor; PutRTF checks it for null
        /// before handing work to the caller.
        /// </summary>
        private ServerTextControl m_control;

        private CTXTextControlCaller m_caller;


        public CTXControlRtfConverter()
        {
            m_caller = new CTXTextControlCaller();
            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(CTXControlRtfConverter_TXControlPart), null);
        }

        private object CTXControlRtfConverter_TXControlPart(object param)
        {
            m_control = new ServerTextControl("YOUR-TX-LICENSE-KEY");
            m_control.Create();

            return null;
        }

        public void PutText(string text)
        {
            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(PutText_TXControlPart), text);
        }
        
        /// <summary>
        /// Resetting first makes each load replace the previous document rather than add to it.
        /// </summary>
        private object PutText_TXControlPart(object text)
        {
            m_control.ResetContents();
            m_control.Text = (string)text;

            return null;
        }

        /// <summary>
        /// Does nothing when the control was never created or the RTF is null or empty, and leaves
        /// the current contents as they are.
        /// </summary>
        public void PutRTF(string strRTF)
        {
            if (m_control == null)
            {
                return ;
            }
            if (String.IsNullOrEmpty(strRTF))
            {
                return ;
            }

            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(PutRTF_TXControlPart), strRTF);
        }

        private object PutRTF_TXControlPart(object strRTF)
        {
            m_control.ResetContents();
            // The selection is placed at the start of the emptied document, so Load inserts the
            // RTF as the whole content.
            m_control.Selection.Start = 0;
            m_control.Selection.Load((string)strRTF, TXTextControl.StringStreamType.RichTextFormat);


            return null;
        }

        public string GetRTF()
        {
            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(GetRTF_TXControlPart), null);
            return (string)m_caller.ReturnValue;
        }
        public string GetRTF_TXControlPart(object param)
        {
            string strResult = string.Empty;
            
            m_control.Save(out strResult, TXTextControl.StringStreamType.RichTextFormat);

            return strResult;
        }

        public string GetHtml()
        {
            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(GetHtml_TXControlPart), null);

            return (string)m_caller.ReturnValue;
        }

        private object GetHtml_TXControlPart(object param)
        {
            string strResult = string.Empty;

            m_control.Save(out strResult, TXTextControl.StringStreamType.HTMLFormat);

            return strResult;
        }

        /// <summary>
        /// The control's disposal is handed to the caller first, and only then is the caller
        /// disposed; the reverse order would leave the control's disposal to a caller that is
        /// already gone.
        /// </summary>
        public void Dispose()
        {
            m_caller.ExecuteAction(new CSingleThreadAsynchronousCaller.CallerAction(Dispose_TXControlPart), null);

            m_caller.Dispose();
        }

        private object Dispose_TXControlPart(object param)
        {
            m_control.Dispose();

            return null;
        }
    }
}
