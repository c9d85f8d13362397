/*
 * Gathers the messages of an operation in the messages list. Every add overload ends in
 * addMessage(csiObjectMsgLink), which fills in a missing component and appends. The overloads
 * differ only in the Tipo they set (generico, error, warning, commento, checkmodel, log) and in
 * whether an object type and ID are attached; 0, 0 means none. addLog filters by loglevel, the
 * counters read the list, and checkMessages passes a non-empty list on to switchCommand as a
 * show-warnings command.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// messaggi dell'ultima operazione
        /// </summary>
        public List<csiObjectMsgLink> messages = new List<csiObjectMsgLink>();

        /// <summary>
        /// avvisi del modello
        /// </summary>
        public List<csiObjectMsgLink> warnings = new List<csiObjectMsgLink>();

        /// <summary>
        /// livello del log
        /// </summary>
        public int loglevel = 0;

        /// <summary>
        /// svuota i messaggi
        /// </summary>
        public void clearMessages()
        {
            messages.Clear();
        }

        /// <exclude />
        public void addMessage(csiObjectMsgLink msg)
        {
            // cmp is set only when missing, so a message built for another component keeps that
            // component.
            if (msg.cmp == null)
                msg.cmp = this;
            // No duplicate check: the same text is appended again, and the list grows until
            // clearMessages.
            messages.Add(msg);
        }

        /// <exclude />
        public void addMessage(string msg)
        {
            addMessage(new csiObjectMsgLink(this, msg, 0, 0, csiObjectMsgLink.Tipo.generico));
        }

        /// <exclude />
        public void addMessage(string msg, int ot_type, int objID)
        {
            addMessage(new csiObjectMsgLink(this, msg, ot_type, objID, csiObjectMsgLink.Tipo.generico));
        }

        /// <summary>
        /// messaggio collegato all'oggetto
        /// </summary>
        public void addMessage(string msg, csiObject obj)
        {
            // A null object falls back to a message with no object attached instead of
            // dereferencing it.
            if (obj == null)
                addMessage(msg);
            else
                addMessage(msg, obj.csiType(), obj.ID);
        }

        /// <exclude />
        public void addError(string msg)
        {
            addError(msg, 0, 0);
        }

        /// <exclude />
        public void addError(string msg, int ot_type, int objID)
        {
            addMessage(new csiObjectMsgLink(this, msg, ot_type, objID, csiObjectMsgLink.Tipo.error));
        }

        /// <summary>
        /// messaggio di errore gia' composto
        /// </summary>
        public void addError(csiObjectMsgLink msg)
        {
            // Overwrites whatever tipo the caller set on the message.
            msg.tipo = csiObjectMsgLink.Tipo.error;
            addMessage(msg);
        }

        /// <summary>
        /// avviso gia' composto
        /// </summary>
        public void addWarning(csiObjectMsgLink msg)
        {
            // Overwrites the tipo set by the caller, so any message passed here is counted as a
            // warning.
            msg.tipo = csiObjectMsgLink.Tipo.warning;
            addMessage(msg);
        }

        /// <exclude />
        public void addWarning(string msg)
        {
            addWarning(msg, 0, 0);
        }

        /// <exclude />
        public void addWarning(string msg, int ot_type, int objID)
        {
            addMessage(new csiObjectMsgLink(this, msg, ot_type, objID, csiObjectMsgLink.Tipo.warning));
        }

        /// <exclude />
        public void addCommentMessage(string msg)
        {
            addCommentMessage(msg, 0, 0);
        }

        /// <exclude />
        public void addCommentMessage(string msg, int ot_type, int objID)
        {
            addMessage(new csiObjectMsgLink(this, msg, ot_type, objID, csiObjectMsgLink.Tipo.commento));
        }

        /// <exclude />
        public void addCheckMessage(string msg)
        {
            addCheckMessage(msg, 0, 0);
        }

        /// <exclude />
        public void addCheckMessage(string msg, int ot_type, int objID)
        {
            addMessage(new csiObjectMsgLink(this, msg, ot_type, objID, csiObjectMsgLink.Tipo.checkmodel));
        }

        /// <summary>
        /// messaggio di log, scritto se il livello e' entro loglevel
        /// </summary>
        public void addLog(string msg, int level)
        {
            // Lower levels are written more readily: with loglevel 1, levels 0 and 1 are recorded
            // and level 2 is dropped.
            if (level <= loglevel)
                addMessage(new csiObjectMsgLink(this, msg, 0, 0, csiObjectMsgLink.Tipo.log));
        }

        /// <summary>
        /// numero di messaggi
        /// </summary>
        public int getCountMessages()
        {
            return messages.Count;
        }

        /// <summary>
        /// numero di messaggi del tipo
        /// </summary>
        public int getCountMessages(csiObjectMsgLink.Tipo tipo)
        {
            // Counts by a linear scan, so each call costs one pass over the list.
            int n = 0;
            foreach (csiObjectMsgLink m in messages)
            {
                if (m.tipo == tipo)
                    n++;
            }
            return n;
        }

        /// <summary>
        /// mostra i messaggi, se ce ne sono, con il titolo
        /// </summary>
        public void checkMessages(string title)
        {
            // With no messages, nothing is shown and no command is sent.
            if (messages.Count == 0)
                return;
            csiActionCommand ac = new csiActionCommand(this, this);
            ac.cmd = csiActionCommand.cmd_SHOW_WARNINGS;
            ac.title = title;
            // Hands the list to the command dispatcher; the messages are not cleared here.
            switchCommand(ac);
        }
    }
}
