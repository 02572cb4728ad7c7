/*
 * Base for named controllers with shutdown and info text; its constructor registers every instance
 * with the process-wide aggregator.
 */
namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public abstract class ProducerConsumerControllerBase {
        public string Name { get; }

        public abstract void Shutdown();
        internal abstract string GetInfo();

        public ProducerConsumerControllerBase(string name, ConsumerSettings settings) {
            Name = name;
            
            ProducerConsumerAggregator.Instance.Add(this);
        }
    }
}
