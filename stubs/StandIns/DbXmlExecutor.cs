// Stand-in for the maker's XML function executor (Wrapper): runs the functions of the registered XML resources against the in-process database, synchronously.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Wrapper
{
    public delegate void DbXmlTaskDone(DbXmlTask task);

    public interface IDbXmlStruct
    {
        object Get(string member);
    }

    public class DbXmlArray : IEnumerable
    {
        readonly List<object> m_items = new List<object>();

        public void Add(object item)
        {
            m_items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    public class DbXmlDataRow
    {
        readonly List<DataRow> m_rows;

        internal DbXmlDataRow(IEnumerable<DataRow> rows)
        {
            m_rows = rows.ToList();
        }

        public int Length
        {
            get { return m_rows.Count; }
        }

        public DataRow GetRow(int index)
        {
            return m_rows[index];
        }
    }

    public class DbXmlTask
    {
        internal readonly Dictionary<string, object> m_vars = new Dictionary<string, object>();

        public object GetVar(string name)
        {
            object value;
            return m_vars.TryGetValue(name, out value) ? value : null;
        }

        public object GetVar(string name, bool unused)
        {
            return GetVar(name);
        }
    }

    /// <summary>
    /// A function is &lt;Function Name&gt; with &lt;Param Name&gt; children, then statements:
    /// Insert (Table, Var, Set children), Select / Update / Delete (Table, Column and Value pick the
    /// rows, all rows without Column; Var keeps them), Call (Function, Arg children), ForEach (Var,
    /// Item) and SetVar (Name, Value). A value is a literal, $name or $name.Member.
    /// </summary>
    public static class DbXmlExecutor
    {
        static readonly Dictionary<string, XElement> s_functions = new Dictionary<string, XElement>();
        static bool s_debug;

        public static void AddResource(string name, string xml)
        {
            foreach (XElement function in XDocument.Parse(xml).Root.Elements("Function"))
            {
                s_functions[(string)function.Attribute("Name")] = function;
            }
        }

        public static void SetDebug(bool debug, bool unused1, int xmlDebugTab, bool unused2)
        {
            s_debug = debug;
        }

        public static void Execute(string function, DbXmlTaskDone done, params object[] args)
        {
            DbXmlTask task = new DbXmlTask();
            Call(function, args ?? new object[0], task);
            if (s_debug)
            {
                WriteDebug(function, task);
            }
            if (done != null)
            {
                done(task);
            }
        }

        static void WriteDebug(string function, DbXmlTask task)
        {
            StringBuilder text = new StringBuilder(function);
            foreach (KeyValuePair<string, object> var in task.m_vars)
            {
                DbXmlDataRow rows = var.Value as DbXmlDataRow;
                text.AppendFormat(" {0}={1}", var.Key, rows != null ? rows.Length + " row(s)" : var.Value);
            }
            DebugOutput output = WrapperMain.DebugOutput as DebugOutput;
            if (output != null)
            {
                output.Write(text.ToString());
            }
        }

        static void Call(string name, object[] args, DbXmlTask task)
        {
            XElement function;
            if (!s_functions.TryGetValue(name, out function))
            {
                throw new ArgumentException("No registered XML function " + name);
            }
            List<string> parameters = function.Elements("Param").Select(p => (string)p.Attribute("Name")).ToList();
            if (args.Length > parameters.Count)
            {
                throw new ArgumentException(string.Format("{0} takes {1} argument(s), not {2}", name, parameters.Count, args.Length));
            }
            Dictionary<string, object> locals = new Dictionary<string, object>();
            for (int i = 0; i < parameters.Count; i++)
            {
                locals[parameters[i]] = i < args.Length ? args[i] : null;
            }
            Run(function.Elements().Where(e => e.Name != "Param"), locals, task);
        }

        static void Run(IEnumerable<XElement> statements, Dictionary<string, object> locals, DbXmlTask task)
        {
            foreach (XElement statement in statements)
            {
                switch (statement.Name.LocalName)
                {
                    case "Insert":
                        DbDataTable table = Database.Table((string)statement.Attribute("Table"));
                        DataRow row = table.NewRow();
                        Assign(row, statement, locals, task);
                        table.AssignKey(row);
                        table.Rows.Add(row);
                        Keep(statement, new[] { row }, task);
                        break;
                    case "Select":
                        Keep(statement, Find(statement, locals, task), task);
                        break;
                    case "Update":
                        List<DataRow> updated = Find(statement, locals, task);
                        updated.ForEach(r => Assign(r, statement, locals, task));
                        Keep(statement, updated, task);
                        break;
                    case "Delete":
                        List<DataRow> deleted = Find(statement, locals, task);
                        deleted.ForEach(r => r.Delete());
                        Keep(statement, deleted, task);
                        break;
                    case "Call":
                        Call((string)statement.Attribute("Function"), statement.Elements("Arg").Select(a => Value(a, locals, task)).ToArray(), task);
                        break;
                    case "ForEach":
                        DbXmlDataRow rows = Resolve((string)statement.Attribute("Var"), locals, task) as DbXmlDataRow;
                        for (int i = 0; rows != null && i < rows.Length; i++)
                        {
                            locals[(string)statement.Attribute("Item")] = new DbXmlDataRow(new[] { rows.GetRow(i) });
                            Run(statement.Elements(), locals, task);
                        }
                        break;
                    case "SetVar":
                        task.m_vars[(string)statement.Attribute("Name")] = Value(statement, locals, task);
                        break;
                    default:
                        throw new ArgumentException("Unknown XML statement " + statement.Name.LocalName);
                }
            }
        }

        static void Keep(XElement statement, IEnumerable<DataRow> rows, DbXmlTask task)
        {
            string var = (string)statement.Attribute("Var");
            if (var != null)
            {
                task.m_vars[var] = new DbXmlDataRow(rows);
            }
        }

        static void Assign(DataRow row, XElement statement, Dictionary<string, object> locals, DbXmlTask task)
        {
            foreach (XElement set in statement.Elements("Set"))
            {
                row[(string)set.Attribute("Column")] = Value(set, locals, task) ?? DBNull.Value;
            }
        }

        static List<DataRow> Find(XElement statement, Dictionary<string, object> locals, DbXmlTask task)
        {
            DbDataTable table = Database.Table((string)statement.Attribute("Table"));
            List<DataRow> rows = table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
            string column = (string)statement.Attribute("Column");
            if (column == null)
            {
                return rows;
            }
            object value = Value(statement, locals, task);
            IEnumerable values = value as DbXmlArray ?? (IEnumerable)new[] { value };
            List<object> keys = values.Cast<object>().Where(v => v != null && !(v is DBNull))
                .Select(v => Convert.ChangeType(v, table.Columns[column].DataType, CultureInfo.InvariantCulture)).ToList();
            return rows.Where(r => keys.Contains(r[column])).ToList();
        }

        static object Value(XElement element, Dictionary<string, object> locals, DbXmlTask task)
        {
            string text = (string)element.Attribute("Value");
            return text != null && text.StartsWith("$") ? Resolve(text.Substring(1), locals, task) : text;
        }

        static object Resolve(string reference, Dictionary<string, object> locals, DbXmlTask task)
        {
            string[] parts = reference.Split(new[] { '.' }, 2);
            object value;
            if (!locals.TryGetValue(parts[0], out value))
            {
                value = task.GetVar(parts[0]);
            }
            if (parts.Length == 1 || value == null)
            {
                return value;
            }
            DbXmlDataRow rows = value as DbXmlDataRow;
            if (rows != null)
            {
                return rows.Length > 0 ? rows.GetRow(0)[parts[1]] : null;
            }
            IDbXmlStruct structure = value as IDbXmlStruct;
            if (structure != null)
            {
                return structure.Get(parts[1]);
            }
            throw new ArgumentException(parts[0] + " has no member " + parts[1]);
        }
    }
}
