/*
 * Wraps a native crack-detector pointer and hands it unchanged to the BaseCrackDetector base
 * class.
 */
using NativeCrackDetector = dic.ICrackDetector;

namespace DigitalImageCorrelation
{
		public class DeepLearningCrackDetector : BaseCrackDetector
		{
				private unsafe DeepLearningCrackDetector(NativeCrackDetector* native)
					: base(native)
				{
				}
		}
}
