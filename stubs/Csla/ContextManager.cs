// Stand-in for CSLA .NET 3.x (Csla.Data.ContextManager), written from the SelviBex callers.
using System;
using System.Configuration;

namespace Csla.Data
{
    /// <summary>
    /// Opens a data context of type C on a named connection string from the configuration file;
    /// C has a public constructor that takes the connection string. Disposing disposes the context.
    /// </summary>
    public sealed class ContextManager<C> : IDisposable
    {
        private ContextManager(C context)
        {
            DataContext = context;
        }

        public C DataContext { get; }

        public static ContextManager<C> GetManager(string database)
        {
            // Read from the file: under Mono, System.Web swaps the configuration system of a non-default AppDomain.
            var setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings[database];
            if (setting == null)
                throw new ConfigurationErrorsException("No connection string named " + database);
            return new ContextManager<C>((C)Activator.CreateInstance(typeof(C), setting.ConnectionString));
        }

        public void Dispose() => (DataContext as IDisposable)?.Dispose();
    }
}
