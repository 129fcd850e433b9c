using System;

namespace CI.QuickSave
{
    /// <summary>
    /// Represents an exception was occurred by QuickSave.
    /// </summary>
    public class QuickSaveException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSaveException"/> class.
        /// </summary>
        public QuickSaveException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSaveException"/> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public QuickSaveException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSaveException"/> class
        /// with a specified error message and a reference to the inner exception that is 
        /// the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public QuickSaveException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
