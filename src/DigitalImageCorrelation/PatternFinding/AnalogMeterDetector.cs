/*
 * Declares a public detector class whose only member is an empty constructor.
 */
namespace DigitalImageCorrelation.PatternFinding
{
	public class AnalogMeterDetector
	{
		public AnalogMeterDetector()
		{
		}
	}
}
