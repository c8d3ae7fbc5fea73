using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Cfg;

namespace BelviFen
{
    /// <summary>
    /// The BelviFen data layer: a static facade over NHibernate that takes HQL. The mappings
    /// (*.hbm.xml) are embedded in the program; the database is SQLite through Mono.Data.Sqlite
    /// (MonoSqliteDriver), named by ConnectString ("Data Source=file").
    /// </summary>
    public static class DBHelper
    {
        private static readonly object s_lock = new object();
        private static ISessionFactory sessionFactory;
        private static string factoryConnectString;

        public static string ConnectString { get; set; }

        /// <summary>
        /// The session factory for the current ConnectString; built again when it has changed.
        /// </summary>
        public static ISessionFactory GetInstance()
        {
            lock (s_lock)
            {
                if (sessionFactory == null || factoryConnectString != ConnectString)
                {
                    Configuration cfg = new Configuration();
                    cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(MonoSqliteDriver).AssemblyQualifiedName);
                    cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.SQLiteDialect).AssemblyQualifiedName);
                    cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString, ConnectString);
                    cfg.AddAssembly(typeof(DBHelper).Assembly);
                    if (sessionFactory != null)
                    {
                        sessionFactory.Close();
                    }
                    sessionFactory = cfg.BuildSessionFactory();
                    factoryConnectString = ConnectString;
                }
                return sessionFactory;
            }
        }

        public static bool AddEntity(object entity)
        {
            return BatchAddEntity(new List<object> { entity });
        }

        /// <summary>
        /// The callers pass no id: the entity's own is used.
        /// </summary>
        public static bool UpdateEntity(object entity, object id)
        {
            return BatchUpdateEntity(new List<object> { entity });
        }

        public static bool DeleteEntity(object entity)
        {
            return BatchDeleteEntity(new List<object> { entity });
        }

        public static bool BatchAddEntity(List<object> entities)
        {
            return Write(entities, (session, o) => session.Save(o));
        }

        public static bool BatchUpdateEntity(List<object> entities)
        {
            return Write(entities, (session, o) => session.Update(o));
        }

        public static bool BatchDeleteEntity(List<object> entities)
        {
            return Write(entities, (session, o) => session.Delete(o));
        }

        /// <summary>
        /// Runs one SQL statement that changes data; returns the rows it touched, -1 on failure.
        /// </summary>
        public static int CreateSQLQuery(string sql, Hashtable parameters)
        {
            try
            {
                using (ISession session = GetInstance().OpenSession())
                {
                    IQuery query = session.CreateSQLQuery(sql);
                    SetParameters(query, parameters);
                    return query.ExecuteUpdate();
                }
            }
            catch (Exception ex)
            {
                Log.LogHelper.Error(sql, ex);
                return -1;
            }
        }

        public static IList<T> GetEntities<T>(string hql, Hashtable parameters)
        {
            using (ISession session = GetInstance().OpenSession())
            {
                IQuery query = session.CreateQuery(hql);
                SetParameters(query, parameters);
                return query.List<T>();
            }
        }

        /// <summary>
        /// The first entity the query finds, or null.
        /// </summary>
        public static T GetEntitie<T>(string hql, Hashtable parameters)
        {
            return GetEntities<T>(hql, parameters).FirstOrDefault();
        }

        public static IList<T> GetEntityAll<T>()
        {
            using (ISession session = GetInstance().OpenSession())
            {
                return session.CreateCriteria(typeof(T)).List<T>();
            }
        }

        private static void SetParameters(IQuery query, Hashtable parameters)
        {
            if (parameters == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in parameters)
            {
                query.SetParameter(entry.Key.ToString(), entry.Value);
            }
        }

        /// <summary>
        /// Applies the action to every entity in one transaction; false when the list is empty
        /// or the transaction fails (then nothing is written).
        /// </summary>
        private static bool Write(List<object> entities, Action<ISession, object> action)
        {
            if (entities == null || entities.Count == 0)
            {
                return false;
            }
            try
            {
                using (ISession session = GetInstance().OpenSession())
                using (ITransaction tx = session.BeginTransaction())
                {
                    foreach (object entity in entities)
                    {
                        action(session, entity);
                    }
                    tx.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.LogHelper.Error(ex.Message, ex);
                return false;
            }
        }
    }
}
