// Stand-in for the device plug-in com.playservice.Alarm: local notifications. Nothing is shown;
// Scheduled records each alarm (kind, or kind#index for appliances -> "title|msg|seconds"); scheduling
// a kind again replaces it, and the Remove calls drop their group.
using System.Collections.Generic;

namespace com.playservice
{
	public class Alarm
	{
		static public Dictionary<string, string> Scheduled = new Dictionary<string, string>();

		static void Add(string key, string title, string msg, long afterSec) { Scheduled[key] = title + "|" + msg + "|" + afterSec; }
		static void Remove(params string[] kinds)
		{
			foreach (string key in new List<string>(Scheduled.Keys))
				if (System.Array.IndexOf(kinds, key.Split('#')[0]) >= 0) Scheduled.Remove(key);
		}

		public void Init(object activity) { }
		public void ScheduleClean(object activity, string title, string msg, string icon, long afterSec) { Add("Clean", title, msg, afterSec); }
		public void ScheduleMeal(object activity, string title, string msg, string icon, long afterSec) { Add("Meal", title, msg, afterSec); }
		public void ScheduleSleep(object activity, string title, string msg, string icon, long afterSec) { Add("Sleep", title, msg, afterSec); }
		public void ScheduleToilet(object activity, string title, string msg, string icon, long afterSec) { Add("Toilet", title, msg, afterSec); }
		public void ScheduleHappy(object activity, string title, string msg, string icon, long afterSec) { Add("Happy", title, msg, afterSec); }
		public void ScheduleDishWasher(object activity, int index, string title, string msg, string icon, long afterSec) { Add("DishWasher#" + index, title, msg, afterSec); }
		public void ScheduleInduction(object activity, int index, string title, string msg, string icon, long afterSec) { Add("Induction#" + index, title, msg, afterSec); }
		public void ScheduleRange(object activity, int index, string title, string msg, string icon, long afterSec) { Add("Range#" + index, title, msg, afterSec); }
		public void ScheduleSink(object activity, int index, string title, string msg, string icon, long afterSec) { Add("Sink#" + index, title, msg, afterSec); }
		public void ScheduleWasher(object activity, int index, string title, string msg, string icon, long afterSec) { Add("Washer#" + index, title, msg, afterSec); }
		public void RemoveGranulationAlarms(object activity) { Remove("Clean", "Meal", "Sleep", "Toilet"); }
		public void RemovePropAlarms(object activity) { Remove("DishWasher", "Induction", "Range", "Sink", "Washer"); }
		public void RemoveHappyAlarms(object activity) { Remove("Happy"); }
	}
}
