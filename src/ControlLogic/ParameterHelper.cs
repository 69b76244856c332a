/*
 * Builds SQLite commands and readers for parameter rows and sends each parameter to one of two
 * tables: the reference parameter table or the plain parameter table. IsParameterUnderReferenceTag
 * picks the table, and DoesTableExist checks whether the reference table is present in the
 * database. Only the add path creates the reference table on demand. Until a reference parameter
 * has been added, the reader, delete and update methods return null for reference parameters.
 * Returned commands have no values bound and are not executed, so the caller binds values, runs
 * them and disposes them.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// This class is responsible for creating SQLite commands and datareader for Parameters.
    /// </summary>
    internal class ParameterHelper
    {
        /// <summary>
        /// Creates ReferenceParameter table in the database if it doesnt exist.
        /// </summary>
        /// <param name="sqliteConnection"></param>
        internal void CreateReferenceParameterTable(SQLiteConnection sqliteConnection)
        {
            if (sqliteConnection == null)
            {
                throw new ArgumentNullException("sqliteConnection");
            }

            // The existence check makes the call repeatable: when the table is already there,
            // nothing is run and nothing is logged.
            if (!DoesTableExist(sqliteConnection, QueryConstants.ReferenceParameter))
            {
                using (
                    SQLiteCommand command = new SQLiteCommand(DbQuery.AddReferenceParameterTable,
                        sqliteConnection))
                {
                    command.ExecuteNonQuery();
                    LoggingManager.Instance.LogMessage(
                        "Adding ReferenceParameter table.", MessageLevel.Information);
                }
            }
        }

        /// <summary>
        /// Gets the datareader for reference parameter.
        /// </summary>
        /// <param name="sqliteConnection"></param>
        /// <returns></returns>
        internal SQLiteDataReader GetReaderForReferenceParameter(SQLiteConnection sqliteConnection)
        {
            if (sqliteConnection == null)
            {
                throw new ArgumentNullException("sqliteConnection");
            }

            // Stays null when the reference table is missing, so callers must check for null
            // rather than expect an empty reader.
            SQLiteDataReader reader = null;
            if (this.DoesTableExist(sqliteConnection, QueryConstants.ReferenceParameter))
            {
                // The query template is filled with the table name, so the same text serves either
                // table. The reader is handed back open, and the caller reads it and closes it.
                using (
                    SQLiteCommand command =
                        new SQLiteCommand(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                DbQuery.GetParameters,
                                QueryConstants.ReferenceParameter),
                            sqliteConnection))
                {
                    reader = command.ExecuteReader();
                }
            }

            return reader;
        }

        /// <summary>
        /// Returns Add Sqlitecommand depending upon the parameter type.
        /// </summary>
        /// <param name="sqliteConnection"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        internal SQLiteCommand GetCommandForAddParameter(SQLiteConnection sqliteConnection, Parameter parameter)
        {
            if (sqliteConnection == null)
            {
                throw new ArgumentNullException("sqliteConnection");
            }

            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            // Unlike the delete and update methods, this never returns null, because the reference
            // table is created before it is needed.
            SQLiteCommand command = null;
            // The first reference parameter added to a database creates the reference table here,
            // and that makes the table available to the delete and update methods.
            if (this.IsParameterUnderReferenceTag(parameter))
            {
                this.CreateReferenceParameterTable(sqliteConnection);
                command = new SQLiteCommand(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                DbQuery.AddParameter,
                                QueryConstants.ReferenceParameter),
                            sqliteConnection);
            }
            else
            {
                command = new SQLiteCommand(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                DbQuery.AddParameter,
                                QueryConstants.Parameter),
                            sqliteConnection);
            }

            // The command is returned unexecuted with no parameter values bound; the caller owns
            // it and must dispose it.
            return command;
        }

        /// <summary>
        /// Returns delete Sqlitecommand depending upon the parameter type.
        /// </summary>
        /// <param name="sqliteConnection"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        internal SQLiteCommand GetCommandForDeleteParameter(SQLiteConnection sqliteConnection, Parameter parameter)
        {
            if (sqliteConnection == null)
            {
                throw new ArgumentNullException("sqliteConnection");
            }

            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            SQLiteCommand command = null;
            if (this.IsParameterUnderReferenceTag(parameter))
            {
                // Without the table, no reference row can exist, so the command stays null and the
                // caller must skip it.
                if (this.DoesTableExist(sqliteConnection, QueryConstants.ReferenceParameter))
                {
                    command = new SQLiteCommand(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    DbQuery.DeleteParameter,
                                    QueryConstants.ReferenceParameter),
                                sqliteConnection);
                }
            }
            else
            {
                command = new SQLiteCommand(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                DbQuery.DeleteParameter,
                                QueryConstants.Parameter),
                            sqliteConnection);
            }

            return command;
        }

        /// <summary>
        /// Returns update Sqlitecommand depending upon the parameter type.
        /// </summary>
        /// <param name="sqliteConnection"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        internal SQLiteCommand GetCommandForUpdateParameter(SQLiteConnection sqliteConnection, Parameter parameter)
        {
            if (sqliteConnection == null)
            {
                throw new ArgumentNullException("sqliteConnection");
            }

            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            SQLiteCommand command = null;
            if (this.IsParameterUnderReferenceTag(parameter))
            {
                // Same null rule as the delete method: no reference table means no reference row
                // to update.
                if (DoesTableExist(sqliteConnection, QueryConstants.ReferenceParameter))
                {
                    command = new SQLiteCommand(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    DbQuery.UpdateParameter,
                                    QueryConstants.ReferenceParameter),
                                sqliteConnection);
                }
            }
            else
            {
                command = new SQLiteCommand(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                DbQuery.UpdateParameter,
                                QueryConstants.Parameter),
                            sqliteConnection);
            }

            return command;
        }

        /// <summary>
        /// parameter.ParentTag must be set, or the first check throws. A parameter belongs to the
        /// reference table only if its tag is a reference block and its key is neither the tag name
        /// key nor the model name key. For example, on a reference block tag, the TAG_NAME
        /// parameter goes to the plain table, while any other key goes to the reference table. On a
        /// non-reference tag, every key goes to the plain table.
        /// </summary>
        private bool IsParameterUnderReferenceTag(Parameter parameter)
        {
            // Both ETAG_4 and EINS_4 are not user editable.
            if (parameter.ParentTag.ChxTagType.Equals(ChronusTagType.ReferenceBlock)
                && !parameter.Key.Equals(ParameterPropertyNames.TAG_NAME) && !parameter.Key.Equals(ParameterPropertyNames.MODEL_NAME))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if particular table exist or not.
        /// </summary>
        /// <param name="sqliteConnection">SQL connection object</param>
        /// <param name="tableName">Table name</param>
        /// <returns>Flag indicating whether table exists or not</returns>
        private bool DoesTableExist(SQLiteConnection sqliteConnection, string tableName)
        {
            bool tableExists = false;
            const string TABLENAMEPARAM = "@TableName";
            // The table name is bound as the @TableName parameter rather than formatted into the
            // query text.
            using (SQLiteCommand command = new SQLiteCommand(DbQuery.CheckIfTableExisted, sqliteConnection))
            {
                command.Parameters.Add(TABLENAMEPARAM, System.Data.DbType.String).Value = tableName;

                // ExecuteScalar returns null when the query yields no row, so any returned value
                // counts as the table existing.
                tableExists = command.ExecuteScalar() != null;
            }

            return tableExists;
        }
    }
}
