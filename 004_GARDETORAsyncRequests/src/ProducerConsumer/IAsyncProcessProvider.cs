/*
 * Runs one process action in the background and lets the consumer resume, pause or stop it.
 */
using System;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public interface IAsyncProcessProvider {
        void Resume();

        void Pause();

        void SetProcess(Action processAction);

        void Shutdown();
    }
}
