/*
 * Defines an exception that carries two independent message strings, exposed as settable
 * properties that start as empty strings. Neither constructor passes a message to the
 * ApplicationException base, so callers read these two properties rather than the base Message.
 */
namespace ZalneRio
{
    public class ParameterOutOfBoundsException:System.ApplicationException
    {    
        private string _firstParameterErrorMessage = "";
        public string FirstParameterErrorMessage
        {
            get
            {
                return _firstParameterErrorMessage;
            }
            set
            {
                _firstParameterErrorMessage = value;
            }
        }
        private string _secondParameterErrorMessage = "";
        public string SecondParameterErrorMessage
        {
            get
            {
                return _secondParameterErrorMessage;
            }
            set
            {
                _secondParameterErrorMessage = value;
            }
        }
        public ParameterOutOfBoundsException()
        {
        }
        /// <summary>
        /// Stores both strings as given, so a null argument replaces the empty default with null.
        /// </summary>
        public ParameterOutOfBoundsException(string firstParameterErrorMessage, string secondParameterErrorMessage)
        {
            _firstParameterErrorMessage = firstParameterErrorMessage;
            _secondParameterErrorMessage = secondParameterErrorMessage;
        }
    }
}
