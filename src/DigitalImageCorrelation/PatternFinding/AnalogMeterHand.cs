/*
 * Holds one angle value for a meter hand and stores it without checks.
 */
namespace DigitalImageCorrelation.PatternFinding
{
	public class AnalogMeterHand
	{
		private double m_angle;

		public double Angle
		{
			get { return m_angle; }
			set { m_angle = value; }
		}
	}
}
