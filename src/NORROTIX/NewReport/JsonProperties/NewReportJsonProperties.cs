using System;
using System.Reflection;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// Base of every report type. Each subclass is one event: its class name is the event id, and
    /// its public properties, including the inherited game_name, become the JSON fields.
    /// </summary>
    public class NewReportJsonPropertiesBase : NewReportJsonProperties
    {
        /// <summary>
        /// 游戏名称
        /// </summary>
        public string game_name { get; set; }
        /// <summary>
        /// 清空、重置属性
        /// </summary>
        public void ClearProperties()
        {
            // Walks all public properties, inherited ones too, so a subclass's fields are reset
            // without listing them.
            var properties = this.GetType().GetProperties();
            foreach (var item in properties)
            {
                // game_name survives a reset, so it stays set across every event reported with the
                // same object.
                if (item.Name.Equals("game_name"))
                {
                    continue;
                }
                if (item.PropertyType == typeof(string))
                {
                    // Strings become "" rather than null. ReportHelper skips both the same way, so
                    // the field drops out of the JSON.
                    item.SetValue(this, "");
                    continue;
                }
                // For int properties, reflection turns null into 0, so after a reset they still
                // report as "0". For example, mode_level 5 becomes 0 and is sent as
                // "mode_level":"0".
                item.SetValue(this, null);
            }
        }

        /// <summary>
        /// Uses the runtime type name, so renaming a class changes the event id sent. A game_start
        /// still gives "game_start" even when held as the base type.
        /// </summary>
        public string GetEventKey()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// 所属游戏的大厅ui排序
    /// </summary>
    public class game_ui_sort : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// The error-level Obsolete turns any new game_ui_sort() into a compile error; instances
        /// can still be made by reflection, such as Activator.CreateInstance. Sends event
        /// "game_ui_sort", and game_sort is omitted whenever it is empty.
        /// </summary>
        [Obsolete("*******不要new数据类*******",true)]
        public game_ui_sort()
        {
        }
        /// <summary>
        /// 大厅模块排序
        /// </summary>
        public string game_sort { get; set; }
    }
    /// <summary>
    /// 第一次启动
    /// </summary>
    public class start_first : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "start_first". game_total is an int, so it is always sent as a string: a value
        /// of 3 gives "game_total":"3", and after ClearProperties it reads "0". As with every class
        /// here, it can only be constructed via reflection.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public start_first()
        {
        }
        /// <summary>
        ///当前游戏运行总次数
        /// </summary>
        public int game_total { get; set; }
    }
    /// <summary>
    /// 启动
    /// </summary>
    public class start : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "start". Its only own field is a string, so after ClearProperties the JSON
        /// carries just game_name, or is "{}" when game_name is empty too. Constructing it with new
        /// does not compile.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public start()
        {
        }
        /// <summary>
        /// 上次玩的游戏
        /// </summary>
        public string game_name_last { get; set; }
    }
    /// <summary>
    /// 游戏运行
    /// </summary>
    public class gaming : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "gaming". The key is "_duration" with the underscore, since the property name
        /// is used verbatim. With seconds as the unit, 90 goes out as "_duration":"90", and 0 is
        /// still sent.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public gaming()
        {
        }
        /// <summary>
        ///游戏运行时间:单位秒
        /// </summary>
        public int _duration { get; set; }
    }
    /// <summary>
    /// 模式启动
    /// </summary>
    public class mode_start : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "mode_start". mode_name is the sole own field and is left out of the JSON when
        /// empty, so an unset mode gives no mode key at all. Only reflection can create it.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public mode_start()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
    }
    /// <summary>
    /// 模式运行
    /// </summary>
    public class mode_gaming : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "mode_gaming". Combines mode_name with "_duration", and the duration always
        /// appears. An empty mode_name with _duration 0 still yields {"_duration":"0"}, plus
        /// game_name if set.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public mode_gaming()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///相应模式运行的时间:单位秒		
        /// </summary>
        public int _duration { get; set; }
    }
    /// <summary>
    /// 关卡开始
    /// </summary>
    public class game_start : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_start". All ten int fields, from mode_level to mode_level_score, are
        /// always written even if nothing sets them; only the five own string fields can drop out
        /// when empty. Unlike the level events below, it has no _duration.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_start()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }


    }
    /// <summary>
    /// 关卡运行
    /// </summary>
    public class level_gaming : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "level_gaming". Has the same fields as game_start plus "_duration", so every
        /// report carries eleven numeric keys, zeros included.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public level_gaming()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒		
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏进入前台
    /// </summary>
    public class game_foreground : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_foreground". Its field set matches level_gaming, so only the class name
        /// tells the two apart. Renaming either class changes which event the JSON is filed under.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_foreground()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒	
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏进去后台
    /// </summary>
    public class game_background : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_background". Has the same fields as game_foreground. ClearProperties on
        /// one object leaves other report objects untouched; each holds its own values, and
        /// game_name is kept across resets.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_background()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    public class game_pause : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_pause". Since all eleven ints are always present, a pause at 30 seconds
        /// on level 2 sends "_duration":"30" and "mode_level":"2" beside zeros for every unset
        /// counter.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_pause()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏继续
    /// </summary>
    public class game_continue : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_continue". Has the same field set as game_pause. Values stay from the
        /// last assignment until ClearProperties, so fields not reassigned carry over into the next
        /// report from this object.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_continue()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏放弃
    /// </summary>
    public class game_quit : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_quit". String fields such as mode_level_skin are sent only when
        /// non-empty, while numbers like mode_level_error are sent even at 0, so a zero cannot be
        /// told apart from a value never set.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_quit()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏进中进度变化
    /// </summary>
    public class game_progress : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_progress". No range is enforced on any field, so a mode_level_progress of
        /// -1 is sent as "-1", and large scores go out in full as their decimal text.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_progress()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 违规
    /// </summary>
    public class game_foul : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_foul". In this class mode_level carries the violation level, per its
        /// comment, yet it goes out under the same "mode_level" key as in other events; only the
        /// event id separates the two meanings.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_foul()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///违规级别	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 玩法中断复活结果
    /// </summary>
    public class game_revive : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_revive". Carries the shared level fields plus _duration. As with every
        /// report, the object must be obtained by reflection, because its constructor is an
        /// error-level Obsolete.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_revive()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应日常关卡运行的时间:单位秒	
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏失败
    /// </summary>
    public class game_fail : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_fail". mode_level_error and mode_level_score are plain ints, but the JSON
        /// holds them as strings: 2 errors gives "mode_level_error":"2", so receivers read numbers
        /// from string values.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_fail()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应日常关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏完成
    /// </summary>
    public class game_complete : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_complete". Has the same fields as game_fail. mode_maxscore and
        /// mode_level_score are separate keys, and both are always sent, as 0 when unset.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_complete()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应日常关卡运行的时间:单位秒	
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 游戏跳过
    /// </summary>
    public class game_skip : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "game_skip". Has the same shape as game_complete. After ClearProperties, a skip
        /// report still lists all eleven numeric keys as "0" and keeps game_name.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public game_skip()
        {
        }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        ///相应日常关卡运行的时间:单位秒
        /// </summary>
        public int _duration { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
        /// <summary>
        /// 游戏难度
        /// </summary>
        public int mode_difficulty { get; set; }
        /// <summary>
        /// 当局游戏最大分数
        /// </summary>
        public int mode_maxscore { get; set; }
        /// <summary>
        /// 游戏开始时体力数值
        /// </summary>
        public int mode_startnum { get; set; }
        /// <summary>
        /// 游戏进行中体力数值
        /// </summary>
        public int mode_currentnum { get; set; }
        /// <summary>
        /// 游戏最大体力数值
        /// </summary>
        public int mode_maxnum { get; set; }
        /// <summary>
        /// 游戏失败失误次数
        /// </summary>
        public int mode_level_error { get; set; }
        /// <summary>
        /// 皮肤id
        /// </summary>
        public string mode_level_skin { get; set; }
        /// <summary>
        /// 上次关卡完成进度
        /// </summary>
        public int mode_level_progress { get; set; }
        /// <summary>
        /// 游戏得分
        /// </summary>
        public int mode_level_score { get; set; }
    }
    /// <summary>
    /// 道具获得
    /// </summary>
    public class item_get : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "item_get". item_number is the amount gained and item_count the current amount,
        /// and both are always sent: getting 5 with 12 held gives
        /// "item_number":"5","item_count":"12". There is no _duration field.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public item_get()
        {
        }
        /// <summary>
        /// 道具ID,唯一
        /// </summary>
        public int item_id { get; set; }
        /// <summary>
        /// 道具所属游戏
        /// </summary>
        public string item_game { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type1 { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type2 { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type3 { get; set; }
        /// <summary>
        /// 道具获得数量
        /// </summary>
        public int item_number { get; set; }
        /// <summary>
        /// 道具当前数量
        /// </summary>
        public int item_count { get; set; }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
    }
    /// <summary>
    /// 道具消耗
    /// </summary>
    public class item_cost : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Event id "item_cost". Uses the same keys as item_get, with item_number meaning the
        /// amount spent. The sign is not flipped, so spending 3 sends "item_number":"3", and the
        /// event id alone marks it as a cost.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public item_cost()
        {
        }
        /// <summary>
        /// 道具ID,唯一
        /// </summary>
        public int item_id { get; set; }
        /// <summary>
        /// 道具所属游戏
        /// </summary>
        public string item_game { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type1 { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type2 { get; set; }
        /// <summary>
        /// 道具类别
        /// </summary>
        public int item_type3 { get; set; }
        /// <summary>
        /// 道具消耗数量
        /// </summary>
        public int item_number { get; set; }
        /// <summary>
        /// 道具当前数量
        /// </summary>
        public int item_count { get; set; }
        /// <summary>
        /// 游戏模式名称
        /// </summary>
        public string mode_name { get; set; }
        /// <summary>
        ///游戏模式专有数值	
        /// </summary>
        public int mode_level { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name { get; set; }
        /// <summary>
        /// 活动模式名称
        /// </summary>
        public string activity_mode { get; set; }
        /// <summary>
        /// 活动所需的参数
        /// </summary>
        public string activity_param { get; set; }
        /// <summary>
        /// 玩家挂机收益倍率，翻倍收益
        /// </summary>
        public int activity_step_old { get; set; }
    }
}
