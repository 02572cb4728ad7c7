/*
 * Settings for a Consumer: the process provider plus limits on running workers, on the batch
 * counter and on how many finished workers trigger applying results.
 */
namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class ConsumerSettings {
        public bool UseDispatcher;
        public IAsyncProcessProvider AsyncProcessProvider;
        
        public int BatchOfRequestsBeforePause = 100;

        public int MaxRunningRequestsCount = 100;

        public int FinishedRequestsBunchCount = 5;

        public ConsumerSettings(IAsyncProcessProvider asyncProcessProvider) {
            AsyncProcessProvider = asyncProcessProvider;
        }
    }
}
