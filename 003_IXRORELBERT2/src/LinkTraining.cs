using System.Linq;

namespace IXROREL.BERT2
{
    /// <summary>
    /// Result of one link-training run: the status plus the six equalizer taps it produced.
    /// </summary>
    public class LinkTraining
    {
        /// <summary>
        /// Defaults to FAIL_NONE (0), not NONE (-1).
        /// </summary>
        public LINK_TRAINING_STATUS LinkTrainingStatus;

        /// <summary>
        /// Information obtained from link training
        /// </summary>
        public int[] Taps = new int[6];                 // Should be six based on the lt results
    }
}
