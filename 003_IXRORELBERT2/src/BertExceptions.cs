using System;

namespace IXROREL.BERT2
{
    /// <summary>
    /// application or system exception.
    /// </summary>
    public class BertAcquisitionManagerException : Exception
    {
        /// <summary>
        /// Parameterless constructor leaves Message as the default text supplied by
        /// System.Exception, so catch sites should not rely on it carrying instrument detail.
        /// </summary>
        public BertAcquisitionManagerException() { }
        /// <summary>
        /// Derives straight from Exception, not from any other type here, so a handler must catch
        /// this type by name; catching ConfigurationException or the others will not catch it.
        /// </summary>
        public BertAcquisitionManagerException(string message) : base(message) { }
    }

    /// <summary>
    /// configuration  exception
    /// </summary>
    public class ConfigurationException : Exception
    {
        /// <summary>
        /// No constructor takes an inner exception, so a wrapped cause must be folded into the
        /// message text.
        /// </summary>
        public ConfigurationException() { }
        public ConfigurationException(string message) : base(message) { }
    }

    /// <summary>
    /// monitor exception
    /// </summary>
    public class MonitorException : Exception
    {
        public MonitorException() { }
        public MonitorException(string message) : base(message) { }
    }

    /// <summary>
    ///  Bert  Exeption
    /// </summary>
    public class BERException : Exception
    {
        /// <summary>
        /// BERException covers the error-rate measurement; ErrorInsertionException is a separate
        /// type, so one catch does not handle both.
        /// </summary>
        public BERException() { }
        public BERException(string message) : base(message) { }
    }

    /// <summary>
    ///  error insertion exception
    /// </summary>
    public class ErrorInsertionException : Exception
    {
        public ErrorInsertionException() { }
        public ErrorInsertionException(string message) : base(message) { }
    }

    /// <summary>
    ///  tx emulation  exception
    /// </summary>
    public class TXEmulationException : Exception
    {
        public TXEmulationException() { }
        public TXEmulationException(string message) : base(message) { }
    }

    /// <summary>
    /// license key  exception.
    /// </summary>
    public class LicenseKeyException : Exception
    {
        public LicenseKeyException() { }
        public LicenseKeyException(string message) : base(message) { }
    }

    /// <summary>
    /// transceiver exception
    /// </summary>
    public class TransceiverException : Exception
    {
        public TransceiverException() { }
        public TransceiverException(string message) : base(message) { }
    }

    /// <summary>
    /// tx optimization  exception
    /// </summary>
    public class TXOptimizationException : Exception
    {
        public TXOptimizationException() { }
        public TXOptimizationException(string message) : base(message) { }
    }
}
