// Stand-in for the maker's WPF view layer (Wrapper): views over the in-process database, their sources and a secured column value.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using CommonUtils;

namespace Wrapper
{
    public class DbAssignColumn
    {
        public DbAssignColumn(string name, Type type)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class SetDataEvent : EventArgs
    {
        public SetDataEvent(string parameter)
        {
            Parameter = parameter;
        }

        public string Parameter { get; private set; }
    }

    /// <summary>
    /// A password value as the database keeps it; ToString gives the text back.
    /// </summary>
    public class DbSecuredColumn
    {
        readonly string m_text;

        public DbSecuredColumn(string text)
        {
            m_text = text;
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    public class DbWpfViewDef
    {
        public Type m_Type;
        public DbWpfView m_Instance;

        public DbWpfViewDef(string name, string title, int index, Type type, DbWpfView instance)
        {
            m_Type = type;
            m_Instance = instance;
        }
    }

    public class DbWpfView : UserControl
    {
        internal readonly List<string> m_neededTables = new List<string>();
        internal readonly List<DbWpfCommonSource> m_sources = new List<DbWpfCommonSource>();

        public event WrapperVoidDel BeforeDispose;

        public DbAccessor Accessor { get; private set; }

        public static DbWpfView CreateView(Type type)
        {
            return (DbWpfView)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Runs the view's Init, then shows its texts in the current language.
        /// </summary>
        public static void InitView(DbWpfView view, object parameter)
        {
            view.Init();
            WpfNational.SetTexts(view);
        }

        public virtual void Init()
        {
            Accessor = new DbAccessor();
        }

        /// <summary>
        /// Names a table the view needs; the number returned stands for it in AddDataView.
        /// </summary>
        public int AddNeededPar(string table, string filter, string order)
        {
            Database.Table(table);
            m_neededTables.Add(table);
            return m_neededTables.Count - 1;
        }

        public void ExitView()
        {
            if (BeforeDispose != null)
            {
                BeforeDispose();
            }
            m_sources.ForEach(s => s.End());
            m_sources.Clear();
        }
    }

    public class DbWpfCommonSource
    {
        readonly DbWpfView m_view;
        readonly Dictionary<string, DataView> m_dataViews = new Dictionary<string, DataView>();

        public DbWpfCommonSource(DbWpfView view)
        {
            m_view = view;
            view.m_sources.Add(this);
        }

        public DbAccessor Accessor
        {
            get { return m_view.Accessor; }
        }

        /// <summary>
        /// Nothing to prepare: the database is in memory.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// A view of the needed table with the given columns; each change in it reaches
        /// DbDataChanged.
        /// </summary>
        public void AddDataView(int neededPar, string name, bool readRows, params DbAssignColumn[] columns)
        {
            DbDataTable table = Database.Table(m_view.m_neededTables[neededPar]);
            foreach (DbAssignColumn column in columns)
            {
                if (!table.Columns.Contains(column.Name))
                {
                    throw new ArgumentException(table.TableName + " has no column " + column.Name);
                }
            }
            DataView dataView = new DataView(table);
            dataView.ListChanged += (sender, e) => DbDataChanged(new SetDataEvent(name));
            m_dataViews[name] = dataView;
        }

        public virtual void DbDataChanged(SetDataEvent e)
        {
        }

        internal void End()
        {
            foreach (DataView dataView in m_dataViews.Values)
            {
                dataView.Dispose();
            }
            m_dataViews.Clear();
            Exit();
        }

        protected virtual void Exit()
        {
        }
    }
}
