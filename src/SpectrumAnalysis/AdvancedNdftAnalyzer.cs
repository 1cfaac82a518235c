using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;

namespace SpectrumAnalysis
{
	public class AdvancedNdftAnalyzer : NdftAnalyzer
	{
		/// <summary>
		/// Creates an analyzer that works with the given number of analyzed phases.
		/// </summary>
		/// <param name="numberOfAnalyzedPhases">The value for the AdvancedNdftAnalyzer(int numberOfAnalyzedPhases) constructor parameter.</param>
		/// <exception cref="System.ArgumentException">Thrown if numberOfAnalyzedPhases % 2 is 1.</exception>
		/// <exception cref="System.ArgumentException">Thrown if numberOfAnalyzedPhases is less than 4.</exception>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Dispose methods for C++ smart pointer instances don't follow the .NET Framework naming guidelines."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Some parameters are not validated.")]
		public unsafe AdvancedNdftAnalyzer(int numberOfAnalyzedPhases)
			: base((SpectrumAnalysis_native.NdftAnalyzer*)AdvancedNdftAnalyzer.Create(numberOfAnalyzedPhases))
		{

		}

		/// <summary>
		/// Native ctor wrapper. This exists to clean up the C++ object if its construction fails.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Some parameters are not validated."), SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "These virtual functions are not overrideable out of assembly."), SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The returned utility instance should be destroyed by the caller.")]
		private static unsafe SpectrumAnalysis_native.AdvancedNdftAnalyzer* Create(int numberOfAnalyzedPhases)
		{
			if (numberOfAnalyzedPhases % 2 == 1)
			{
				throw new ArgumentException("numberOfAnalyzedPhases must be even.");
			}
			if (numberOfAnalyzedPhases < 4)
			{
				throw new ArgumentException("numberOfAnalyzedPhases must at least 4.");
			}
			var value = (SpectrumAnalysis_native.AdvancedNdftAnalyzer*)Module1.@new(40ul);
			bool success = false;
			SpectrumAnalysis_native.AdvancedNdftAnalyzer* result;
			try
			{
				if (value != null)
				{
					result = Module1.ConstructAdvancedNdftAnalyzer(value, numberOfAnalyzedPhases);
					success = true;
				}
				else
				{
					result = null;
					success = true;
				}
			}
			finally
			{
				if (!success)
				{
					Module1.delete(value, 40ul);
				}
			}
			return result;
		}
	}
}
