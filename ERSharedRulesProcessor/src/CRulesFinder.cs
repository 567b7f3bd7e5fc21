/*
 * Picks the rules that apply to a message by walking a rule container in order and, for each rule,
 * checking its active flag, its schedule through CServiceScheduler, its condition and exception
 * collections, and the virtual BeforeRuleSelectedForProcessing hook.
 * FindRulesWithoutSplittingMessage returns one list for the whole message.
 * FindRulesWithSplittingMessage evaluates the rules once per recipient and groups recipients that
 * end up with the same rules into CRulesSet entries. Both public entry points first clear the
 * preprocessor action container and the processed-action counter, and call the virtual
 * ProcessPreprocessorActions only after all rules have been selected. Each rule the loop reaches
 * is recorded in message.ProcessingTrace together with its selection result.
 */
using System;
using System.Collections.Generic;
using ER.Shared.RulesProcessor.Trace;
using ER.Shared.RulesProcessor.Conditions;
using ER.Shared.Settings.Conditions;
using System.Linq;
using ER.Shared.Settings;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.RulesProcessor.Preprocessor;
using C2Common.LogFile;

namespace ER.Shared.RulesProcessor
{
    public class CRulesFinder
    {
        /// <summary>
        /// Supplies the log file and the services container; the scheduler service is fetched from
        /// it for every rule whose schedule is active.
        /// </summary>
        protected IRulesProcessorContext m_context;

        /// <summary>
        /// Evaluates one condition at a time for CheckConditionsCollection and receives the trace
        /// tree for that collection.
        /// </summary>
        protected IExecutorCondition m_executorConditions;

        /// <summary>
        /// May be null; both public entry points check for null before clearing it.
        /// </summary>
        protected CPreprocessorActionsContainer m_preprocessorActions;

        /// <summary>
        /// Reset to zero at the start of each public find call; nothing in this class increments
        /// it, and NumOfProcessedActions only reads it.
        /// </summary>
        protected int m_iNumOfProcessedActions;

        public CRulesFinder(IRulesProcessorContext context, IExecutorCondition executorCondition,
                            CPreprocessorActionsContainer actionsContainerPreprocessor)
        {
            m_context = context;
            m_preprocessorActions = actionsContainerPreprocessor;
            m_executorConditions = executorCondition;
        }

        public int NumOfProcessedActions
        {
            get { return m_iNumOfProcessedActions; }
        }

        /// <summary>
        /// Runs the selection once per recipient by making that recipient the message's only
        /// recipient, then merges recipients whose selected rules compare equal into one CRulesSet.
        /// Example: if A and C select R1 and R2 while B selects only R1, the result holds {R1,R2}
        /// for A and C and {R1} for B. With no recipients the result is empty.
        /// </summary>
        public IList<CRulesSet> FindRulesWithSplittingMessage(CRuleDescContainer rules, IMessage message)
        {
            if (m_preprocessorActions != null)
            {
                m_preprocessorActions.Clear();
            }
            m_iNumOfProcessedActions = 0;

            m_context.AgentLogFile.LogInfoMessage("FindRulesWithSplittingMessage");


            // The recipients are copied first because the loop clears and refills
            // message.Recipients; after the loop message.Recipients holds only the last recipient,
            // since nothing here restores the original list.
            List<Common.IEmailPerson> recipients = new List<Common.IEmailPerson>();
            message.Recipients.ForEach(x => { recipients.Add(x); } );

            CRulesSetsCollection rulesSetsCollection = new CRulesSetsCollection();

            foreach (Common.IEmailPerson recipient in recipients)
            {
                message.Recipients.Clear();
                message.Recipients.Add(recipient);

                // Each pass calls AddRule on the trace again for every rule reached, once per
                // recipient.
                CRulesVector rulesVector = new CRulesVector(FindRulesWithoutSplittingIntern(rules, message));

                // FindRulesSet matches by CRulesVector.Equals, which ignores order, so a recipient
                // joins an existing set that has the same rules.
                CRulesSet set = rulesSetsCollection.FindRulesSet(rulesVector);
                if (set != null)
                {
                    set.Recipients.Add(recipient);
                }
                else
                {
                    CRulesSet rulesSet = new CRulesSet(rulesVector);
                    rulesSet.Recipients.Add(recipient);
                    rulesSetsCollection.Add(rulesSet);
                }
            }

            //==============================
            ProcessPreprocessorActions(message);
            //==============================

            return rulesSetsCollection;
        }

        /// <summary>
        /// Runs the selection once for the message with all its recipients and returns the selected
        /// rules in container order.
        /// </summary>
        public IList<CRuleDesc> FindRulesWithoutSplittingMessage(CRuleDescContainer rules, IMessage message)
        {
            if (m_preprocessorActions != null)
            {
                m_preprocessorActions.Clear();
            }
            m_iNumOfProcessedActions = 0;

            IList<CRuleDesc> rulesToProcess = FindRulesWithoutSplittingIntern(rules, message);

            //==============================
            ProcessPreprocessorActions(message);
            //==============================

            return rulesToProcess;
        }


        //
        // PREPROCESSOR
        //

        protected virtual void ProcessPreprocessorActions(IMessage message)
        {
        }


        /// <summary>
        /// Called for every rule that passes the active and schedule checks, whether or not its
        /// conditions matched. Returning false rejects a matching rule, which is then treated as
        /// skipped, so its ProcessingOptionsIfSkipped stop flag applies. The base version accepts
        /// every rule.
        /// </summary>
        protected virtual bool BeforeRuleSelectedForProcessing(CRuleDesc rule)
        {
            return true;
        }


        /// <summary>
        /// Walks the rules in container order and returns those selected, stopping early when a
        /// rule's applied or skipped options ask to stop after it.
        /// </summary>
        private IList<CRuleDesc> FindRulesWithoutSplittingIntern(CRuleDescContainer rules, IMessage message)
        {
            m_context.AgentLogFile.LogInfoMessage("FindRulesWithoutSplittingIntern");

            // A MessageTime of DateTime.MinValue is taken as unset, and the current local time is
            // used for the schedule check instead.
            DateTime timePoint = (message.MessageTime == DateTime.MinValue) ? DateTime.Now : message.MessageTime;


            List<CRuleDesc> listRulesToProcess = new List<CRuleDesc>();

            foreach (CRuleDesc rule in rules)
            {
                m_context.AgentLogFile.LogInfoMessage("");
                m_context.AgentLogFile.LogInfoMessage(String.Format("====== Checking rule '{0}' ======", rule.Name));

                // The trace entry is created before the active and schedule checks, so rules
                // rejected by those checks still appear and are marked as not selected. Those
                // rejections use continue, so their stop-after options are never consulted.
                CTraceItemRule traceRule = message.ProcessingTrace.AddRule(rule.Name, rule.ID);
                traceRule.SelectedForProcessing = false;

                if (rule.Active == false)
                {
                    m_context.AgentLogFile.LogInfoMessage("Rule is not active. Skipping it.");
                    continue;
                }

                // ********************************
                // Проверка расписания
                // ********************************
                if (rule.Schedule.Active == true)
                {
                    m_context.AgentLogFile.LogInfoMessage("Rule schedule is active.");

                    // The scheduler reports its answer through Result, so Proceed and the read of
                    // Result must follow each other directly.
                    CServiceScheduler serviceScheduler = m_context.Services.GetService<CServiceScheduler>();
                    serviceScheduler.Proceed(rule.Schedule.Desc, timePoint);
                    if (serviceScheduler.Result == false)
                    {
                        m_context.AgentLogFile.LogInfoMessage("Rule is not in date range.");
                        continue;
                    }
                    else
                    {
                        m_context.AgentLogFile.LogInfoMessage("Rule is in date range.");
                    }
                }

                m_context.AgentLogFile.LogInfoMessage("");
                m_context.AgentLogFile.LogInfoMessage("-- Checking conditions --");

                // An empty condition collection counts as met (default true) and an empty
                // exception collection counts as not met (default false), so a rule with neither
                // matches every message.
                bool bSucceededConditions = CheckConditionsCollection(rule.Conditions,
                                                                      message,
                                                                      true/*bDefaultValue*/,
                                                                      traceRule.TreeConditions);

                m_context.AgentLogFile.LogInfoMessage("");
                m_context.AgentLogFile.LogInfoMessage("-- Checking exceptions --");

                bool bSucceededExceptions = CheckConditionsCollection(rule.Exceptions,
                                                                      message,
                                                                      false/*bDefaultValue*/,
                                                                      traceRule.TreeExceptions);

                // A rule matches only when its conditions hold and its exceptions do not; for
                // example, conditions true and exceptions true give false.
                bool bSucceded = bSucceededConditions && (!bSucceededExceptions);

                m_context.AgentLogFile.LogInfoMessage(String.Format("Conditions met: {0}, Exceptions met: {1}",
                                                                    bSucceededConditions,
                                                                    bSucceededExceptions));


                traceRule.TreeConditions.Succeeded = bSucceededConditions;
                traceRule.TreeExceptions.Succeeded = bSucceededExceptions;

                // Решаем помещать ли правило в выходной вектор правил...
                if (!BeforeRuleSelectedForProcessing(rule))
                {
                    bSucceded = false;
                }

                if (bSucceded)
                {
                    traceRule.SelectedForProcessing = true;

                    listRulesToProcess.Add(rule);

                    // The stopping rule is itself included in the returned list.
                    if (rule.ProcessingOptionsIfApplied.StopProcessingAfterMe)
                    {
                        return listRulesToProcess;
                    }
                }
                else
                {
                    // A skipped rule can also end the search; the list then holds only the rules
                    // selected before it.
                    if (rule.ProcessingOptionsIfSkipped.StopProcessingAfterMe)
                    {
                        return listRulesToProcess;
                    }
                }
            }


            return listRulesToProcess;
        }


        /// <summary>
        /// Combines the results of a collection in AND or OR mode and short-circuits: AND returns
        /// false at the first failing condition, and OR returns true at the first succeeding one.
        /// Conditions after that point are never evaluated, so they leave no trace. Example in OR
        /// mode: results false, true, false return true after the second condition. An empty
        /// collection returns bDefaultValue without touching the trace.
        /// </summary>
        protected bool CheckConditionsCollection(CRuleConditionsContainer conditions, IMessage message, bool bDefaultValue, CTraceConditions trace)
        {
            if (conditions.Count < 1)
            {
                return bDefaultValue;
            }

            bool bAndMode = conditions.AndMode;

            trace.AndMode = conditions.AndMode;

            m_context.AgentLogFile.LogInfoMessage(String.Format("AND mode: {0}", bAndMode));

            foreach (IRuleConditionDesc condition in conditions)
            {
                bool bResult = m_executorConditions.Proceed(condition, message, trace);

                if (bAndMode)
                {
                    if (bResult == false)
                    {
                        m_context.AgentLogFile.LogInfoMessage(String.Format("Braking AND chain on failed condition '{0}'", condition.DisplayName));
                        return false;
                    }
                }
                else
                {
                    if (bResult == true)
                    {
                        m_context.AgentLogFile.LogInfoMessage(String.Format("Braking OR chain on succeeded condition '{0}'", condition.DisplayName));
                        return true;
                    }
                }
            }

            // Reaching the end means every condition passed in AND mode (true) or none passed in
            // OR mode (false), which is exactly bAndMode.
            return bAndMode;
        }
    }
}
