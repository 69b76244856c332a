/*
 * Extends the alarm reading contract with saving alarm lists and writing history files.
 */
using System.Collections.Generic;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
    public interface IAlarmsAccessor : IAlarmsReader
    {
        void SaveAlarmAttributes(string alarmAttributesFilePath, List<Alarm> alarms);

        void SaveAlarmHistoryFile(string historyFilePath);
    }
}
