/*
 * Builds and owns the application's MEF CompositionContainer. Compose adds the entry assembly and
 * a filtered catalog of its directory to a shared AggregateCatalog, then composes the given object
 * with the container itself exported. AddDirectory appends filtered catalogs for each subdirectory
 * in parallel, so additions to the aggregate are locked. Catalog creation logs files, parts,
 * imports and exports. Dependency and composition failures are logged, shown in a message box and
 * rethrown wrapped. The three GetExported methods differ in how they treat a missing container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using WELNEVEL.SystemEx;
using NLog;


namespace WELNEVEL.Framework.Rawe.Core
{
    public class MefManager : Singleton<MefManager>
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Null until Compose runs; the GetExported methods, APluginProperties.Instance and
        /// MenuControl.GetMenuControl test it to detect that composition has not happened yet.
        /// </summary>
        public CompositionContainer Container { get; private set; }
        public static IEnumerable<string> FilteredParts { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Compose(object obj, Expression<Func<ComposablePartDefinition, bool>> expression = null )
        {
            // Each call appends to the same _catalog and replaces Container. The entry assembly is
            // added unfiltered, while assemblies found in its directory pass through expression.
            _catalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetEntryAssembly()));
            directoryCatalogAction(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), _catalog, expression);
            Container = new CompositionContainer(_catalog);

            // Adding application to export
            var batch = new CompositionBatch();
            batch.AddPart(obj);
            // Exporting the container lets composed parts import the CompositionContainer itself.
            batch.AddExportedValue(Container);
            try
            {
                // Satisfies the imports of obj and of the parts it pulls in; any failure is
                // logged, shown modally and rethrown as a plain Exception carrying the original.
                Container.Compose(batch);
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Each LoaderExceptions message is collected on its own line, giving the per-type
                // load failures in the log and in the dialog.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Loader exceptions were found: ");
                foreach (Exception exSub in ex.LoaderExceptions)
                {
                    sb.AppendLine(exSub.Message);
                }

                logger.Error(sb.ToString());
                System.Windows.MessageBox.Show(sb.ToString(), "MEF dependency error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                throw new Exception(sb.ToString(), ex);
            }
            catch (System.ComponentModel.Composition.CompositionException e)
            {
                logger.ErrorException("MEF compose exception", e);
                System.Windows.MessageBox.Show(e.ToString(), "MEF compose error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                throw new Exception("MEF compose exception: " + e.Message, e);
            }
            catch (Exception ex)
            {
                logger.ErrorException("MEF exception", ex);
                System.Windows.MessageBox.Show(ex.ToString(), "MEF exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                throw new Exception("MEF expcetion: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Only the immediate subdirectories of path are scanned, each into its own filtered
        /// catalog, and path itself is not. A path that does not exist is ignored without any
        /// message.
        /// </summary>
        public void AddDirectory(string path, Expression<Func<ComposablePartDefinition, bool>> expression = null) 
        {
            if (Directory.Exists(path))
                Directory.GetDirectories(path).AsParallel().ForAll(dir => directoryCatalogAction(dir, _catalog, expression));
        }

        /// <summary>
        /// Returns default(T) both before Compose and, through MEF, when no export matches; MEF
        /// still throws if several exports match.
        /// </summary>
        public T GetExportedValueOrDefault<T>()
        {
            if (Container == null)
            {
                return default(T);
            }

            return Container.GetExportedValueOrDefault<T>();
        }

        /// <summary>
        /// Returns null, not an empty sequence, before Compose, so callers must handle both
        /// results.
        /// </summary>
        public IEnumerable<T> GetExportedValues<T>()
        {
            if(Container == null)
            {
                return null;
            }

            return Container.GetExportedValues<T>();
        }

        /// <summary>
        /// Unlike the two methods above, a missing container throws ApplicationException.
        /// </summary>
        public T GetExportedValue<T>()
        {
            if (Container == null)
            {
                throw new ApplicationException("MEF catalog is not initialized");
            }

            return Container.GetExportedValue<T>();
        }

        /// <summary>
        /// Scans path into a DirectoryCatalog and writes a report to message that lists loaded
        /// files, the part count and each part's imports and exports. A missing directory returns
        /// null with an error message. Loader and composition errors are shown and rethrown. Any
        /// other exception returns null with the error appended to the report.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static DirectoryCatalog CreateDirectoryCatalog(string path, out string message)
        {
            if (!Directory.Exists(path))
            {
                string text = string.Format("Directory '{0}' doesn't exists.", path);
                logger.Error(text);
                message = text;
                return null;
            }

            DirectoryCatalog directoryCatalog = null;
            StringBuilder messageBuilder = new StringBuilder(string.Format("MEF is examining: '{0}':{1}", path, Environment.NewLine));

            try
            {
                directoryCatalog = new DirectoryCatalog(path);

                foreach (string filePath in directoryCatalog.LoadedFiles)
                {
                    messageBuilder.AppendLine("    | File: " + filePath);
                }
                    
                messageBuilder.AppendLine("    Found Parts: " + directoryCatalog.Parts.Count());

                foreach (ComposablePartDefinition part in directoryCatalog.Parts)
                {
                    messageBuilder.AppendLine("        Part: " + part.ToString());
                    messageBuilder.AppendLine("            Imports:");
                    part.ImportDefinitions.ForEach(import => messageBuilder.AppendLine("                " + import.ToString()));
                    messageBuilder.AppendLine("            Exports:");
                    part.ExportDefinitions.ForEach(export => messageBuilder.AppendLine("                " + export.ToString()));
                }
            }
            catch (ReflectionTypeLoadException ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Loader exceptions were found: ");
                foreach (Exception exSub in ex.LoaderExceptions)
                {
                    sb.AppendLine(exSub.Message);
                }

                logger.Error(sb.ToString());
                System.Windows.MessageBox.Show(sb.ToString(), "MEF dependency error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                throw new Exception(sb.ToString(), ex);
            }
            catch (System.ComponentModel.Composition.CompositionException e)
            {
                logger.ErrorException("MEF compose exception", e);
                System.Windows.MessageBox.Show(e.ToString(), "MEF compose error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                throw new Exception("MEF compose exception: " + e.Message, e);
            }
            catch (Exception ex)
            {
                // Other failures are not fatal: the null result makes the caller show the report
                // instead of adding a catalog.
                directoryCatalog = null;
                messageBuilder.AppendLine("    Error: " + ex.Message);
                logger.ErrorException(ex.Message, ex);
            }

            message = messageBuilder.ToString();
            return directoryCatalog;
        }

        /// <summary>
        /// Shared by Compose and AddDirectory; it accumulates catalogs across calls and is never
        /// cleared.
        /// </summary>
        private AggregateCatalog _catalog = new AggregateCatalog();

        /// <summary>
        /// Wraps one directory's catalog in a FilteredCatalog and adds it to catalog. It runs
        /// concurrently from AddDirectory, hence the lock around Catalogs.Add.
        /// </summary>
        private Action<string, AggregateCatalog, Expression<Func<ComposablePartDefinition, bool>>> directoryCatalogAction = (path, catalog, expression) =>
        {
            
            // A null filter means accept every part, so FilteredCatalog always receives a usable
            // expression.
            expression = expression ?? (def => true);

            string message;
            DirectoryCatalog dirCatalog = CreateDirectoryCatalog(path, out message);
            if (dirCatalog != null)
            {
                lock (catalog)
                {
                    // filtered directory catalog eliminates parts that don't match with catalog settings
                    catalog.Catalogs.Add(new FilteredCatalog(dirCatalog, expression));
                }
            }
            else
            {
                // A missing or unloadable directory shows its report in a message box instead of
                // throwing, and composition continues without that directory.
                System.Windows.MessageBox.Show(message, "MEF directory catalog error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
            }

            // MEF logging 
            logger.Fatal(message);
        };
    }
}
