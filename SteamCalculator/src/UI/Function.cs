/*
 * Plain data holder for one function: a name and a description that default to empty strings, plus
 * lists of input parameters and outputs.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SteamCalculator.UI
{
    class Function
    {
        private string _name = "";
        private string _description = "";
        private IList<Parameter> _parameters = new List<Parameter>();
        private IList<Parameter> _outputs = new List<Parameter>();

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Only a getter exists, so callers fill the list returned here rather than replacing it.
        /// </summary>
        public IList<Parameter> Parameters
        {
            get
            {
                return _parameters;
            }
        }

        public IList<Parameter> Outputs
        {
            get
            {
                return _outputs;
            }
        }
    }
}
