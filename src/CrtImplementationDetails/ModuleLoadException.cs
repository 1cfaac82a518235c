/*
 * Defines the exception raised when a module fails to load, plus a derived form that carries both
 * the primary failure and a second exception raised while that failure was being handled. The
 * derived type keeps the second exception in a settable property. It writes that exception into
 * serialization data under the key "NestedException" and reads it back from the same key. Its
 * ToString lays out both exception texts between start and end marker lines.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace CrtImplementationDetails
{
    [Serializable]
    class ModuleLoadException
        : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

    [Serializable]
    class ModuleLoadExceptionHandlerException
        : ModuleLoadException
    {
        /// <summary>
        /// Placeholders are {0} the runtime type, {1} the message, {2} the inner exception text and
        /// {3} the nested exception text, and each exception block is framed by its own start and
        /// end marker lines.
        /// </summary>
        const string formatString =
"\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        Exception nestedException = null;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the entry that GetObjectData writes under the same key, so renaming
            // either key breaks the round trip.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
            GC.KeepAlive(this);
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        public Exception NestedException
        {
            get
            {
                return this.nestedException;
            }
            set
            {
                this.nestedException = value;
            }
        }

        public override string ToString()
        {
            // A missing inner or nested exception becomes an empty string, so every placeholder is
            // still filled and the marker lines still appear, only with nothing between them.
            string inner = this.InnerException == null ? String.Empty : this.InnerException.ToString();
            string nested = this.NestedException == null ? String.Empty : this.NestedException.ToString();
		    var result = String.Format(formatString, this.GetType(), this.Message ?? String.Empty, inner, nested);
		    GC.KeepAlive(this);

		    return result;
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored typed as Exception so the deserializing constructor can cast it straight
            // back.
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
            GC.KeepAlive(this);
        }
    }
}
