/*
 * Carries one set of license values as a plain property bag, with no checks or change
 * notification.
 */
using System.Management;

namespace Octopus
{
    /// <summary>
    /// Until set, activated and reset are false and every string property is null. Unlike
    /// ButtonDataContext, no property raises PropertyChanged, so a bound view does not refresh when
    /// one of these values is set.
    /// </summary>
    public class LicenseData
    {
        private bool _activated;
        private string _instance;
        private string _timestamp;
        private string _sig;
        private string _key;
        private string _activationID;
        private string _code;
        private string _error;
        private bool _reset;
        private string _product;

        public bool activated
        {
            get { return _activated; }
            set { _activated = value; }
        }

        public string instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        public string timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public string sig
        {
            get { return _sig; }
            set { _sig = value; }
        }

        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string activationID
        {
            get { return _activationID; }
            set { _activationID = value; }
        }

        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string error
        {
            get { return _error; }
            set { _error = value; }
        }

        public bool reset
        {
            get { return _reset; }
            set { _reset = value; }
        }

        public string product
        {
            get { return _product; }
            set {_product = value; }
        }
    }
}
