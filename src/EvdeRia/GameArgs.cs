/*
 * Argument objects passed to game modes and UI forms. They carry level indices that stay -1 until
 * set, a flag that picks how the scene name is found, a success result with the player, and
 * callbacks to run on an action or when a form closes.
 */
namespace EvdeRia
{
    // 游戏的参数
    public class GameArgs
    {
        /// <summary>
        /// When false, NormalGame.Initialize loads scene "Level{currentLevel}". When true, it looks
        /// the scene name up in the level data table.
        /// </summary>
        public bool ReadConfigLevel;
        public int currentLevel = -1;
        public int nextLevel = -1;
    }

    public class GameResultArgs : GameArgs
    {
        public bool success;
        public bool GotoSpecial;

        public MyPlayerEntity player;

        public GameResultArgs(bool success)
        {
            this.success = success;
        }
    }

    public class GameResultActionArgs
    {
        public System.Action action;

        public GameResultActionArgs(System.Action ac)
        {
            action = ac;
        }
    }

    public class GamLevelArgs : GameArgs
    {
        public System.Action action;
        public DRLevel levelData;

        public GamLevelArgs(System.Action ac, DRLevel data)
        {
            action = ac;
            levelData = data;
        }
    }

    public class OpenUIFormArgs
    {
        public System.Action<object> CloseAction;

        public OpenUIFormArgs(System.Action<object> action)
        {
            CloseAction = action;
        }
    }
}
