/*
 * Contract for collecting received messages. Callers start and stop reception, read or clear the
 * accumulated list, or save it to a plain file. The MessageReceived delegate type is nested in the
 * ivF1MessageManager implementation class.
 */
using System.Collections.Generic;
using ivF1.Messages.Entities;
using ivF1.Messages.Implementations;

namespace ivF1.Messages.Interfaces {

    public interface IivF1MessageManager {
        ////++ Events
        event ivF1MessageManager.ivF1MessageReceptionDelegate MessageReceived;

        ////++ Methods
        List<ivF1MessageReception> GetAllReceptions();

        void ClearReceptions();

        bool SaveReceptionsToPlainFile(string pathTo);

        bool StartReceivingMessages();

        bool StopReceivingMessages();
    }
}
