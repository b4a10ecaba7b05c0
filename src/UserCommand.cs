/*
 * String command names grouped by feature, each constant's text equal to its name. Tournament
 * join, submit, gift ratio and gift come as REQUEST_ and REPLY_ pairs. REPLY_TOURNAMENT_END, the
 * two NOT_YET replies and GOT_GIFT have no request counterpart.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class UserCommand {
    /// <summary>
    /// A single request name with no matching reply constant.
    /// </summary>
    public class GAMESTATISTICS {
        public const string REQUEST_GAME_STATISTICS              = "REQUEST_GAME_STATISTICS";
    }

    public class TOURNAMENT {
        public const string REQUEST_TOURNAMENT_JOIN              = "REQUEST_TOURNAMENT_JOIN";
        public const string REPLY_TOURNAMENT_JOIN                = "REPLY_TOURNAMENT_JOIN";
        public const string REQUEST_TOURNAMENT_SUBMIT            = "REQUEST_TOURNAMENT_SUBMIT";
        public const string REPLY_TOURNAMENT_SUBMIT              = "REPLY_TOURNAMENT_SUBMIT";
        public const string REPLY_TOURNAMENT_END                 = "REPLY_TOURNAMENT_END";

        public const string REPLY_TOURNAMENT_NOT_YET_JOIN        = "REPLY_TOURNAMENT_NOT_YET_JOIN";

        public const string REPLY_TOURNAMENT_NOT_YET_START       = "REPLY_TOURNAMENT_NOT_YET_START";

        public const string REQUEST_TOURNAMENT_GIFT_RATIO        = "REQUEST_TOURNAMENT_GIFT_RATIO";
        public const string REPLY_TOURNAMENT_GIFT_RATIO          = "REPLY_TOURNAMENT_GIFT_RATIO";

        public const string REQUEST_TOURNAMENT_GIFT              = "REQUEST_TOURNAMENT_GIFT";
        public const string REPLY_TOURNAMENT_GIFT                = "REPLY_TOURNAMENT_GIFT";
        public const string GOT_GIFT                             = "GOT_GIFT";
    }

    /// <summary>
    /// Two request and reply pairs: one for community data and one for the user's IP.
    /// </summary>
    public class COMMUNITY {
        public const string REQUEST_COMMUNITY                    = "REQUEST_COMMUNITY";
        public const string REPLY_COMMUNITY                      = "REPLY_COMMUNITY";
        public const string REQUEST_USER_IP                      = "REQUEST_USER_IP";
        public const string REPLY_USER_IP                        = "REPLY_USER_IP";
    }
}
