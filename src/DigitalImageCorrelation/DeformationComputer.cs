/*
 * Declares a public class with no members or behaviour of its own.
 */
namespace DigitalImageCorrelation
{
    public class DeformationComputer
    {
    }
}
