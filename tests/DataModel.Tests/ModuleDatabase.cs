using System;
using System.Data.SQLite;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;

namespace DataModel.Tests
{
    /// <summary>
    /// A module folder in a temporary directory, with a ControlLogic.db made from the shipped
    /// schema, and the accessors joined as the host application joins them.
    /// </summary>
    public sealed class ModuleDatabase : IDisposable
    {
        public const string ModuleId = "MODULE1";

        private readonly TempFolder folder = new TempFolder();

        public ModuleDatabase()
        {
            string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ControlLogic", "ControlLogic.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + this.DbPath))
            {
                connection.Open();
                using (var command = new SQLiteCommand(schema, connection))
                {
                    command.ExecuteNonQuery();
                }
            }

            this.Open();
        }

        public string ModulePath
        {
            get { return this.folder.Path; }
        }

        public string DbPath
        {
            get { return this.folder.File("ControlLogic.db"); }
        }

        public IdGenerator IdGenerator { get; private set; }

        public DbConnectionAccessor Connections { get; private set; }

        public IdSequenceAccessor IdSequences { get; private set; }

        public TagAccessor Tags { get; private set; }

        public ParameterAccessor Parameters { get; private set; }

        /// <summary>
        /// Makes new accessors around a new IdGenerator, as a newly started host does.
        /// </summary>
        public void Open()
        {
            this.IdGenerator = new IdGenerator();
            this.Connections = new DbConnectionAccessor(this.IdGenerator);
            this.IdSequences = new IdSequenceAccessor(this.IdGenerator, this.Connections);
            this.Tags = new TagAccessor(this.Connections, this.IdGenerator, this.IdSequences);
            this.Parameters = new ParameterAccessor(this.IdGenerator, this.Connections);
        }

        /// <summary>
        /// Opens the working copy and saves a new plain tag and a new reference tag.
        /// </summary>
        public (Tag Plain, Tag Reference) OpenWithSavedTags()
        {
            this.Tags.Initialize(ModuleId, this.ModulePath);
            Tag plain = this.Tags.Create(ModuleId);
            Tag reference = this.Tags.CreateReferenceTag(ModuleId);
            this.Tags.Save(ModuleId, plain);
            this.Tags.Save(ModuleId, reference);
            return (plain, reference);
        }

        public void Dispose()
        {
            this.Connections.ClearDBConnection(ModuleId);
            SQLiteConnection.ClearAllPools();
            try
            {
                this.folder.Dispose();
            }
            catch (IOException)
            {
            }
        }
    }
}
