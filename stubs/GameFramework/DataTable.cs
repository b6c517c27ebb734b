// Stand-in for GameFramework's data tables (GameFramework.DataTable, UnityGameFramework.Runtime.DataTableComponent): a tab-separated text asset, one row a line, parsed by the game's DataRowBase classes.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.DataTable;
using GameFramework.Resource;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameFramework.DataTable
{
    /// <summary>
    /// A row class of a data table; ParseDataRow gets one whole line of the table text.
    /// </summary>
    public abstract class DataRowBase
    {
        public abstract int Id
        {
            get;
        }

        public abstract bool ParseDataRow(string dataRowString, object userData);
    }

    public interface IDataTable<T> where T : DataRowBase
    {
        int Count
        {
            get;
        }

        T GetDataRow(int id);

        T GetDataRow(Predicate<T> condition);

        T[] GetDataRows(Predicate<T> condition);

        T[] GetAllDataRows();
    }

    public abstract class DataTableBase
    {
        /// <summary>
        /// Loads the text asset; LoadDataTableSuccessEventArgs or LoadDataTableFailureEventArgs follows.
        /// </summary>
        public void ReadData(string dataTableAssetName, object userData)
        {
            ResourceComponent resourceComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<ResourceComponent>();
            if (resourceComponent == null)
            {
                throw new GameFrameworkException("Resource component is invalid.");
            }

            resourceComponent.LoadAsset(dataTableAssetName, 0, new LoadAssetCallbacks(OnLoadAssetSuccess, OnLoadAssetFailure), userData);
        }

        /// <summary>
        /// Adds a row for every line that is neither empty nor a '#' comment; false when a row fails to parse or repeats an id.
        /// </summary>
        private bool ParseData(string dataTableString, object userData)
        {
            string[] lines = dataTableString.Split('\n');
            foreach (string rawLine in lines)
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                if (!AddDataRow(line, userData))
                {
                    Log.Warning("Can not parse data row string '{0}'.", line);
                    return false;
                }
            }

            return true;
        }

        internal abstract bool AddDataRow(string dataRowString, object userData);

        private void OnLoadAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            EventComponent eventComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            TextAsset textAsset = asset as TextAsset;
            if (textAsset == null || !ParseData(textAsset.text, userData))
            {
                // The failure event here carries only the message, unlike UnityGameFramework's,
                // which also names the data table asset and carries the user data.
                eventComponent.Fire(this, new LoadDataTableFailureEventArgs { ErrorMessage = Utility.Text.Format("Can not parse data table '{0}'.", assetName) });
                return;
            }

            // The success event here carries no data, unlike UnityGameFramework's, which gives the
            // asset name, the load duration and the user data.
            eventComponent.Fire(this, new LoadDataTableSuccessEventArgs());
        }

        private void OnLoadAssetFailure(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            EventComponent eventComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            eventComponent.Fire(this, new LoadDataTableFailureEventArgs { ErrorMessage = errorMessage });
        }
    }

    internal sealed class DataTable<T> : DataTableBase, IDataTable<T> where T : DataRowBase, new()
    {
        private readonly List<T> m_DataRows = new List<T>();
        private readonly Dictionary<int, T> m_DataRowsById = new Dictionary<int, T>();

        public int Count
        {
            get
            {
                return m_DataRows.Count;
            }
        }

        public T GetDataRow(int id)
        {
            T dataRow;
            return m_DataRowsById.TryGetValue(id, out dataRow) ? dataRow : null;
        }

        public T GetDataRow(Predicate<T> condition)
        {
            if (condition == null)
            {
                throw new GameFrameworkException("Condition is invalid.");
            }

            return m_DataRows.Find(condition);
        }

        public T[] GetDataRows(Predicate<T> condition)
        {
            if (condition == null)
            {
                throw new GameFrameworkException("Condition is invalid.");
            }

            return m_DataRows.FindAll(condition).ToArray();
        }

        public T[] GetAllDataRows()
        {
            return m_DataRows.ToArray();
        }

        internal override bool AddDataRow(string dataRowString, object userData)
        {
            T dataRow = new T();
            if (!dataRow.ParseDataRow(dataRowString, userData) || m_DataRowsById.ContainsKey(dataRow.Id))
            {
                return false;
            }

            m_DataRows.Add(dataRow);
            m_DataRowsById.Add(dataRow.Id, dataRow);
            return true;
        }
    }
}

namespace UnityGameFramework.Runtime
{
    public sealed class DataTableComponent : GameFrameworkComponent
    {
        private readonly Dictionary<Type, DataTableBase> m_DataTables = new Dictionary<Type, DataTableBase>();

        public IDataTable<T> GetDataTable<T>() where T : DataRowBase
        {
            DataTableBase dataTable;
            return m_DataTables.TryGetValue(typeof(T), out dataTable) ? (IDataTable<T>)dataTable : null;
        }

        public DataTableBase CreateDataTable(Type dataRowType)
        {
            if (dataRowType == null || !typeof(DataRowBase).IsAssignableFrom(dataRowType))
            {
                throw new GameFrameworkException("Data row type is invalid.");
            }

            if (m_DataTables.ContainsKey(dataRowType))
            {
                throw new GameFrameworkException(Utility.Text.Format("Already exist data table '{0}'.", dataRowType.FullName));
            }

            DataTableBase dataTable = (DataTableBase)Activator.CreateInstance(typeof(DataTable<>).MakeGenericType(dataRowType));
            m_DataTables.Add(dataRowType, dataTable);
            return dataTable;
        }
    }

    public sealed class LoadDataTableSuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDataTableSuccessEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    public sealed class LoadDataTableFailureEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDataTableFailureEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public string ErrorMessage { get; internal set; }

        public override void Clear()
        {
            ErrorMessage = null;
        }
    }
}
