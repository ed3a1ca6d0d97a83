/*
 * Names the link training status codes as explicit integers running from -1 through 9.
 */
namespace IXROREL.BERT2
{
    public enum LINK_TRAINING_STATUS
    {
        /// <summary>
        /// Value -1 is kept apart from FAIL_NONE at 0, so the two states compare unequal.
        /// </summary>
        BERTMGR_LNKTRN_NONE                 = -1,
        BERTMGR_LNKTRN_FAIL_NONE            = 0,
        BERTMGR_LNKTRN_FAIL_TF_LOL          = 1,
        BERTMGR_LNKTRN_FAIL_LOW_SNR         = 2,
        BERTMGR_LNKTRN_FAIL_TIMEOUT         = 3,
        BERTMGR_LNKTRN_FAIL_RX_FAULT        = 4,
        BERTMGR_LNKTRN_FAIL_TX_FAULT        = 5,
        BERTMGR_LNKTRN_FAIL_RX_PPM_FAIL     = 6,
        BERTMGR_LNKTRN_FAIL_RX_LOST_SYNC    = 7,
        /// <summary>
        /// This member has its own value of 8 and is not an alias of FAIL_RX_LOST_SYNC at 7.
        /// </summary>
        BERTMGR_RX_LOST_SYNC                = 8,
        BERTMGR_LNKTRN_GENERAL_FAILURE      = 9
    }
}
