// Stand-in for the SimpleSQL plug-in's SimpleSQLManager: not the plug-in itself. It hands the two
// calls that MyServerDBManager makes on to sqlite-net-pcl's SQLiteConnection.
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
	/// <summary>
	/// The database file lives in Application.persistentDataPath; on first use, when the file is not
	/// there, it is made from the schema that ships beside the program (Database/Schema.sql).
	/// </summary>
	public class SimpleSQLManager : MonoBehaviour
	{
		public string databaseFile = "Voting.db";

		private SQLiteConnection connection;

		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			return Connection().Query<T>(sql, args);
		}

		public int Execute(string sql, params object[] args)
		{
			return Connection().Execute(sql, args);
		}

		private SQLiteConnection Connection()
		{
			if (connection == null)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				string path = Path.Combine(Application.persistentDataPath, databaseFile);
				bool isNew = !File.Exists(path);
				connection = new SQLiteConnection(path);
				if (isNew)
				{
					string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "Schema.sql"));
					foreach (string statement in schema.Split(';'))
						if (statement.Trim().Length > 0) connection.Execute(statement);
				}
			}
			return connection;
		}
	}
}
