/*
 * Process-wide registry of every controller, each of which adds itself from the base constructor;
 * it shuts them all down together or builds one text report from each controller's GetInfo.
 */
using System.Collections.Generic;
using System.Text;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class ProducerConsumerAggregator {
        /// <summary>
        /// Static and only ever appended to here, so a controller that has been shut down stays
        /// listed.
        /// </summary>
        private static List<ProducerConsumerControllerBase> _producerConsumerList = new List<ProducerConsumerControllerBase>();

        private static ProducerConsumerAggregator _aggregator;

        public static ProducerConsumerAggregator Instance { 
            get {
                // Created lazily on first access.
                return _aggregator ?? (_aggregator = new ProducerConsumerAggregator());
            }
        }

        private ProducerConsumerAggregator() {}

        public void Add(ProducerConsumerControllerBase producerConsumer) {
            _producerConsumerList.Add(producerConsumer);
        }

        public void ShutdownAll() {
            for (int i = 0, length = _producerConsumerList.Count; i < length; i++) {
                var controller = _producerConsumerList[i];
                controller.Shutdown();
            }
        }

        public string GetTotalInfo() {
            var stringBuilder = new StringBuilder();

            for (int i = 0, length = _producerConsumerList.Count; i < length; i++) {
                var controller = _producerConsumerList[i];

                // Each controller's block is followed by an extra line break.
                stringBuilder.AppendLine(controller.GetInfo());
            }
            return stringBuilder.ToString();
        }
    }
}
