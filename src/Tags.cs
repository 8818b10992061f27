/*
 * Holds string constants, each equal to its own name, for tag and key names such as betting start
 * and stop, the two card sides, backups and the last three cards, so callers share one spelling of
 * each.
 */
using UnityEngine;

public class Tags{


        /// <summary>
        /// The values are matched as plain strings, so changing one changes the key every user of
        /// the constant reads or writes.
        /// </summary>
        public const string TAG = "TAG";
        public const string VALUE = "VALUE";
        public const string VALUE1 = "VALUE1";
        public const string VALUE2 = "VALUE2";
        public const string BETTING_START = "BETTING_START";
        public const string BETTING_STOP = "BETTING_STOP";
        public const string ANDAR_CARD = "ANDAR_CARD";
        public const string BAHAR_CARD = "BAHAR_CARD";
        public const string START_DEAL = "START_DEAL";
        public const string TIME = "TIME";
        public const string INDEX = "INDEX";
        public const string BACKUP_ANDAR_CARD = "BACKUP_ANDAR_CARD";
        public const string BACKUP_BAHAR_CARD = "BACKUP_BAHAR_CARD";
        public const string PLAYER = "PLAYER";
        public const string LAST_CARD1 = "LAST_CARD1";
        public const string LAST_CARD2 = "LAST_CARD2";
        public const string LAST_CARD3 = "LAST_CARD3";
   
}
