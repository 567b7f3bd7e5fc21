/*
 * A service that runs disclaimer-position searches on HTML, plain-text and RTF content. Each
 * format has its own finder, created on first use and shared by later calls, and its own lock.
 * Calls for different formats therefore do not wait on one another, while calls for the same
 * format run one at a time on the shared finder. The log file passed in is used only when the
 * finder for that format is created, and later calls' log files are ignored. The IService members
 * do no work, and KillAfterSettingsChange returns false.
 */
using Common;
using ER.Shared.RulesProcessor.TextProcessors;
using C2Common.LogFile;


namespace ER.Shared.RulesProcessor.Services
{
    class CServiceDisclaimerPositionFinder : IService
    {
        #region IService implementation
        public void Create(IServicesContainer parentContainer)
        {
        }

        public void Reset()
        {
        }

        public bool KillAfterSettingsChange
        {
            get { return false; }
        }
        #endregion


        /// <summary>
        /// One lock per format, each guarding the matching finder field below, including its
        /// creation on first use.
        /// </summary>
        private object m_syncRootHtml = new object();
        private object m_syncRootPureText = new object();
        private object m_syncRootRtf = new object();

        private CDisclaimerPositionFinderHtml m_finderHtml;
        private CDisclaimerPositionFinderPureText m_finderPureText;
        private CDisclaimerPositionFinderRtf m_finderRtf;


        public CDisclaimerPositionFinderResult FindInHtml(C2Common.LogFile.IC2LogFile2 logFile, string strData)
        {
            lock(m_syncRootHtml)
            {
                if (m_finderHtml == null)
                {
                    m_finderHtml = new CDisclaimerPositionFinderHtml(logFile);
                }
                return m_finderHtml.Proceed(strData);
            }
        }

        public CDisclaimerPositionFinderResult FindInPureText(C2Common.LogFile.IC2LogFile2 logFile, string strData)
        {
            lock (m_syncRootPureText)
            {
                if (m_finderPureText == null)
                {
                    m_finderPureText = new CDisclaimerPositionFinderPureText(logFile);
                }
                return m_finderPureText.Proceed(strData);
            }
        }

        public CDisclaimerPositionFinderResult FindInRtf(C2Common.LogFile.IC2LogFile2 logFile, string strData)
        {
            lock (m_syncRootRtf)
            {
                if (m_finderRtf == null)
                {
                    m_finderRtf = new CDisclaimerPositionFinderRtf(logFile);
                }
                return m_finderRtf.Proceed(strData);
            }
        }
    }
}
