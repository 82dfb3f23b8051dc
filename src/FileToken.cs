using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    internal sealed partial class FileToken
    {
        private Assembly keePassAssembly;

        private object database;

        private RoyalFolder targetFolder;

        private string keePassFilePath;

        private string filePath;

        private RoyalStore royalStore;

        private string password;

        private string keyFilePath;

        private bool useWindowsAccount;

        /// <summary>
        /// Starts as an empty delegate, so raising the event needs no null check even with no
        /// subscribers.
        /// </summary>
        private EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired = delegate { };

        private static readonly string[] iconNames;

        private static List<string> iconImages;

        private static readonly string knownFieldName1;

        private static readonly string knownFieldName2;

        private static readonly string knownFieldName3;

        private static readonly string knownFieldName4;

        private static readonly string knownFieldName5;

        private static readonly string knownFieldName6;

        private static readonly List<string> knownFieldNames;

        internal string KeePassFilePath
        {
            get
            {
                try
                {
                    return keePassFilePath;
                }
                catch (Exception ex)
                {
                    // Every accessor hands the exception and its state to AddinEditor, then
                    // rethrows it with the original stack intact.
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }


            private set
            {
                try
                {
                    keePassFilePath = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal string FilePath
        {
            get
            {
                try
                {
                    return filePath;
                }
                catch (Exception ex)
                {
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }

            private set
            {
                try
                {
                    filePath = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal RoyalStore RoyalStore
        {
            get
            {
                try
                {
                    return royalStore;
                }
                catch (Exception ex)
                {
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }

            private set
            {
                try
                {
                    royalStore = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal string Password
        {
            get
            {
                try
                {
                    return password;
                }
                catch (Exception ex)
                {
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }

            private set
            {
                try
                {
                    password = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal string KeyFilePath
        {
            get
            {
                try
                {
                    return keyFilePath;
                }
                catch (Exception ex)
                {
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }

            private set
            {
                try
                {
                    keyFilePath = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal bool UseWindowsAccount
        {
            get
            {
                try
                {
                    return useWindowsAccount;
                }
                catch (Exception ex)
                {
                    AddinEditor.IncreaseReference(ex, this);
                    throw;
                }
            }

            private set
            {
                try
                {
                    useWindowsAccount = value;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, this, value);
                    throw;
                }
            }
        }

        internal event EventHandler<KeePassDocumentConverterEventArgs> CredentialsRequired
        {
            add
            {
                // The handler list is swapped by compare-and-exchange rather than a lock. The loop
                // retries if another thread changed the field between the read and the swap, so no
                // concurrent subscription is lost.
                EventHandler<KeePassDocumentConverterEventArgs> eventHandler = default(EventHandler<KeePassDocumentConverterEventArgs>);
                EventHandler<KeePassDocumentConverterEventArgs> eventHandler2 = default(EventHandler<KeePassDocumentConverterEventArgs>);
                EventHandler<KeePassDocumentConverterEventArgs> value2 = default(EventHandler<KeePassDocumentConverterEventArgs>);
                try
                {
                    eventHandler = credentialsRequired;
                    do
                    {
                        eventHandler2 = eventHandler;
                        value2 = eventHandler2 + value;
                        // CompareExchange returns the value it found. The loop ends only when that
                        // value equals the snapshot the new delegate was built from, which means
                        // the swap took effect.
                        eventHandler = Interlocked.CompareExchange(ref credentialsRequired, value2, eventHandler2);
                    }
                    while ((object)eventHandler != eventHandler2);
                }
                catch (Exception ex)
                {
                    AddinEditor.FormatDirectory(ex, this, value, eventHandler, eventHandler2, value2);
                    throw;
                }
            }
            remove
            {
                EventHandler<KeePassDocumentConverterEventArgs> eventHandler = default(EventHandler<KeePassDocumentConverterEventArgs>);
                EventHandler<KeePassDocumentConverterEventArgs> eventHandler2 = default(EventHandler<KeePassDocumentConverterEventArgs>);
                EventHandler<KeePassDocumentConverterEventArgs> value2 = default(EventHandler<KeePassDocumentConverterEventArgs>);
                try
                {
                    eventHandler = credentialsRequired;
                    do
                    {
                        eventHandler2 = eventHandler;
                        // Delegate removal runs in the same retry loop as add. Removing a handler
                        // that was never added leaves the list as it was.
                        value2 = eventHandler2 - value;
                        eventHandler = Interlocked.CompareExchange(ref credentialsRequired, value2, eventHandler2);
                    }
                    while ((object)eventHandler != eventHandler2);
                }
                catch (Exception ex)
                {
                    AddinEditor.FormatDirectory(ex, this, value, eventHandler, eventHandler2, value2);
                    throw;
                }
            }
        }

        /// <summary>
        /// Fills the icon name table and the list of known field names once per process. IconImages
        /// indexes into iconNames, so reordering these entries changes which icon each index gets.
        /// </summary>
        static FileToken()
        {
            string[] array = PathCollection.IncreaseReference(SolutionSet.IncreaseReference(412));
            array[SolutionSet.IncreaseReference(416)] = RegistryType.IncreaseReference(1086);
            array[SolutionSet.IncreaseReference(420)] = RegistryType.IncreaseReference(1119);
            array[SolutionSet.IncreaseReference(424)] = RegistryType.IncreaseReference(1166);
            array[SolutionSet.IncreaseReference(428)] = RegistryType.IncreaseReference(1219);
            array[SolutionSet.IncreaseReference(432)] = RegistryType.IncreaseReference(1248);
            array[SolutionSet.IncreaseReference(436)] = RegistryType.IncreaseReference(1279);
            array[SolutionSet.IncreaseReference(440)] = RegistryType.IncreaseReference(1322);
            array[SolutionSet.IncreaseReference(444)] = RegistryType.IncreaseReference(1349);
            array[SolutionSet.IncreaseReference(448)] = RegistryType.IncreaseReference(1374);
            array[SolutionSet.IncreaseReference(452)] = RegistryType.IncreaseReference(1403);
            array[SolutionSet.IncreaseReference(456)] = RegistryType.IncreaseReference(1436);
            array[SolutionSet.IncreaseReference(460)] = RegistryType.IncreaseReference(1467);
            array[SolutionSet.IncreaseReference(464)] = RegistryType.IncreaseReference(1496);
            array[SolutionSet.IncreaseReference(468)] = RegistryType.IncreaseReference(1535);
            array[SolutionSet.IncreaseReference(472)] = RegistryType.IncreaseReference(1570);
            array[SolutionSet.IncreaseReference(476)] = RegistryType.IncreaseReference(1611);
            array[SolutionSet.IncreaseReference(480)] = RegistryType.IncreaseReference(1642);
            array[SolutionSet.IncreaseReference(484)] = RegistryType.IncreaseReference(1691);
            array[SolutionSet.IncreaseReference(488)] = RegistryType.IncreaseReference(1734);
            array[SolutionSet.IncreaseReference(492)] = RegistryType.IncreaseReference(1765);
            array[SolutionSet.IncreaseReference(496)] = RegistryType.IncreaseReference(1806);
            array[SolutionSet.IncreaseReference(500)] = RegistryType.IncreaseReference(1831);
            array[SolutionSet.IncreaseReference(504)] = RegistryType.IncreaseReference(1868);
            array[SolutionSet.IncreaseReference(508)] = RegistryType.IncreaseReference(1895);
            array[SolutionSet.IncreaseReference(512)] = RegistryType.IncreaseReference(1922);
            array[SolutionSet.IncreaseReference(516)] = RegistryType.IncreaseReference(1977);
            array[SolutionSet.IncreaseReference(520)] = RegistryType.IncreaseReference(2016);
            array[SolutionSet.IncreaseReference(524)] = RegistryType.IncreaseReference(2049);
            array[SolutionSet.IncreaseReference(528)] = RegistryType.IncreaseReference(2088);
            array[SolutionSet.IncreaseReference(532)] = RegistryType.IncreaseReference(2123);
            array[SolutionSet.IncreaseReference(536)] = RegistryType.IncreaseReference(2158);
            array[SolutionSet.IncreaseReference(540)] = RegistryType.IncreaseReference(2189);
            array[SolutionSet.IncreaseReference(544)] = RegistryType.IncreaseReference(2224);
            array[SolutionSet.IncreaseReference(548)] = RegistryType.IncreaseReference(2253);
            array[SolutionSet.IncreaseReference(552)] = RegistryType.IncreaseReference(2276);
            array[SolutionSet.IncreaseReference(556)] = RegistryType.IncreaseReference(2311);
            array[SolutionSet.IncreaseReference(560)] = RegistryType.IncreaseReference(2336);
            array[SolutionSet.IncreaseReference(564)] = RegistryType.IncreaseReference(2359);
            array[SolutionSet.IncreaseReference(568)] = RegistryType.IncreaseReference(2398);
            array[SolutionSet.IncreaseReference(572)] = RegistryType.IncreaseReference(2441);
            array[SolutionSet.IncreaseReference(576)] = RegistryType.IncreaseReference(2472);
            array[SolutionSet.IncreaseReference(580)] = RegistryType.IncreaseReference(2507);
            array[SolutionSet.IncreaseReference(584)] = RegistryType.IncreaseReference(2542);
            array[SolutionSet.IncreaseReference(588)] = RegistryType.IncreaseReference(2577);
            array[SolutionSet.IncreaseReference(592)] = RegistryType.IncreaseReference(2612);
            array[SolutionSet.IncreaseReference(596)] = RegistryType.IncreaseReference(2641);
            array[SolutionSet.IncreaseReference(600)] = RegistryType.IncreaseReference(2670);
            array[SolutionSet.IncreaseReference(604)] = RegistryType.IncreaseReference(2695);
            array[SolutionSet.IncreaseReference(608)] = RegistryType.IncreaseReference(2728);
            array[SolutionSet.IncreaseReference(612)] = RegistryType.IncreaseReference(2757);
            array[SolutionSet.IncreaseReference(616)] = RegistryType.IncreaseReference(2806);
            array[SolutionSet.IncreaseReference(620)] = RegistryType.IncreaseReference(2843);
            array[SolutionSet.IncreaseReference(624)] = RegistryType.IncreaseReference(2878);
            array[SolutionSet.IncreaseReference(628)] = RegistryType.IncreaseReference(2913);
            array[SolutionSet.IncreaseReference(632)] = RegistryType.IncreaseReference(2940);
            array[SolutionSet.IncreaseReference(636)] = RegistryType.IncreaseReference(2975);
            array[SolutionSet.IncreaseReference(640)] = RegistryType.IncreaseReference(3010);
            array[SolutionSet.IncreaseReference(644)] = RegistryType.IncreaseReference(3051);
            array[SolutionSet.IncreaseReference(648)] = RegistryType.IncreaseReference(3086);
            array[SolutionSet.IncreaseReference(652)] = RegistryType.IncreaseReference(3111);
            array[SolutionSet.IncreaseReference(656)] = RegistryType.IncreaseReference(3166);
            array[SolutionSet.IncreaseReference(660)] = RegistryType.IncreaseReference(3199);
            array[SolutionSet.IncreaseReference(664)] = RegistryType.IncreaseReference(3232);
            array[SolutionSet.IncreaseReference(668)] = RegistryType.IncreaseReference(3255);
            array[SolutionSet.IncreaseReference(672)] = RegistryType.IncreaseReference(3286);
            array[SolutionSet.IncreaseReference(676)] = RegistryType.IncreaseReference(3313);
            array[SolutionSet.IncreaseReference(680)] = RegistryType.IncreaseReference(3332);
            array[SolutionSet.IncreaseReference(684)] = RegistryType.IncreaseReference(3359);
            array[SolutionSet.IncreaseReference(688)] = RegistryType.IncreaseReference(3398);
            iconNames = array;
            knownFieldName1 = RegistryType.IncreaseReference(846);
            knownFieldName2 = RegistryType.IncreaseReference(739);
            knownFieldName3 = RegistryType.IncreaseReference(857);
            knownFieldName4 = RegistryType.IncreaseReference(874);
            knownFieldName5 = RegistryType.IncreaseReference(775);
            knownFieldName6 = RegistryType.IncreaseReference(891);
            // The known field names are kept both as single fields and as a list, so membership
            // can be checked against all of them in one call.
            List<string> list = new List<string>();
            list.Add(knownFieldName1);
            list.Add(knownFieldName2);
            list.Add(knownFieldName3);
            list.Add(knownFieldName4);
            list.Add(knownFieldName5);
            list.Add(knownFieldName6);
            knownFieldNames = list;
        }

        /// <summary>
        /// Loads the library assembly from the path given. The assembly must be available before
        /// ConvertToDocument is called.
        /// </summary>
        internal FileToken(string keePassFilePath, string filePath, RoyalStore royalStore)
        {
            ResourceToken.IncreaseReference(this, keePassFilePath);
            ProjectTable.IncreaseReference(this, filePath);
            ProjectSet.IncreaseReference(this, royalStore);
            LoadKeePassAssembly();
        }

        /// <summary>
        /// Uses an assembly that is already loaded and records an empty library path, so nothing is
        /// loaded from disk here.
        /// </summary>
        internal FileToken(Assembly keePassAssembly, string filePath, RoyalStore royalStore)
        {
            ResourceToken.IncreaseReference(this, string.Empty);
            ProjectTable.IncreaseReference(this, filePath);
            ProjectSet.IncreaseReference(this, royalStore);
            this.keePassAssembly = keePassAssembly;
        }

        private static List<string> IconImages
        {
            get
            {
                int num = default(int);
                string text = default(string);
                try
                {
                    // The icon list is built once, on first use, and shared by all instances.
                    // There is no lock, so two threads that arrive first at the same time may each
                    // build a list; a list is published only once it is full.
                    if (iconImages == null)
                    {
                        List<string> images = new List<string>();
                        num = SolutionSet.IncreaseReference(80);
                        while (num < iconNames.Length)
                        {
                            text = string.Empty;
                            // Some indices are skipped and get an empty string. Every position
                            // still receives an entry, so icon indices stay aligned with
                            // iconNames.
                            if (num != 0 && num != SolutionSet.IncreaseReference(84) && num != SolutionSet.IncreaseReference(88))
                            {
                                try
                                {
                                    XmlFileService.List();
                                    // An icon that cannot be loaded or converted is stored as an
                                    // empty string. One bad resource never stops the whole list
                                    // from being built.
                                    text = ServerSet.IncreaseReference(ReadAllBytes(BitmapLoader.IncreaseReference(IconLayout.IncreaseReference(ControlInfo.IncreaseReference(DiskConverter.IncreaseReference())),
                                        PageInfo.IncreaseReference(RegistryType.IncreaseReference(118), iconNames[num]))));
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Exactly one entry is added per step, whether or not loading
                            // succeeded. GetIconImage relies on this alignment when it looks up by
                            // index.
                            images.Add(text);
                            num += SolutionSet.IncreaseReference(92);
                        }

                        iconImages = images;
                    }

                    return iconImages;
                }
                catch (Exception ex)
                {
                    AddinEditor.QuoteAspect(ex, num, text);
                    throw;
                }
            }
        }

        private void LoadKeePassAssembly()
        {
            try
            {
                keePassAssembly = FormSite.IncreaseReference(QueueHelper.IncreaseReference(), DriveInvoker.IncreaseReference(AssistantService.IncreaseReference(this)));
            }
            catch (Exception ex)
            {
                AddinEditor.IncreaseReference(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Opens the database and builds the connection document from it. Key failures are retried
        /// while a CredentialsRequired handler changes the credentials: each pass rebuilds the key
        /// from the current Password, KeyFilePath and UseWindowsAccount values. Any other failure
        /// ends the method by rethrowing.
        /// </summary>
        internal RoyalDocument ConvertToDocument()
        {
            KeePassDocumentConverterEventArgs keePassDocumentConverterEventArgs = default(KeePassDocumentConverterEventArgs);
            object compositeKey = default(object);
            Exception error = default(Exception);
            Type keyExceptionType = default(Type);
            try
            {
                database = ConnectionDesigner.reason;
                keePassDocumentConverterEventArgs = SymbolList.IncreaseReference(BuilderSet.IncreaseReference(this));
                // This loop only ends when the database opens (the break after OpenDatabase) or an
                // exception is rethrown. A rejection is rethrown when no handler changed the
                // rejected credentials, so a key is never tried twice in a row.
                while (true)
                {
                    try
                    {
                        // A new composite key is created on every pass. Parts added on an earlier
                        // failed pass must not carry over into the next attempt.
                        compositeKey = DomainTree.IncreaseReference(keePassAssembly, RegistryType.IncreaseReference(191), VectorList.reason);
                        // The credentials are copied from the event args into this object before
                        // the key is built. Values a CredentialsRequired handler writes into the
                        // args therefore take effect on the next pass.
                        SolutionStack.IncreaseReference(this, GroupConverter.IncreaseReference(keePassDocumentConverterEventArgs));
                        BookmarkHelper.IncreaseReference(this, PcitureCollection.IncreaseReference(keePassDocumentConverterEventArgs));
                        Assistant.IncreaseReference(this, ActivatorEventArgs.IncreaseReference(keePassDocumentConverterEventArgs));
                        // The Windows-account part is added only when the flag is set. The
                        // password and key-file parts are skipped when their values test as empty,
                        // so any combination of the three can form the key.
                        if (ToolbarQueue.IncreaseReference(this))
                        {
                            string methodName = RegistryType.IncreaseReference(248);
                            object[] arguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(96));
                            arguments[SolutionSet.IncreaseReference(100)] = DomainTree.IncreaseReference(keePassAssembly, RegistryType.IncreaseReference(269), VectorList.reason);
                            ToolbarList.IncreaseReference(compositeKey, methodName, arguments);
                        }

                        if (!ContextSerializer.IncreaseReference(RegistryFactory.IncreaseReference(this)))
                        {
                            string methodName = RegistryType.IncreaseReference(248);
                            object[] arguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(104));
                            int position = SolutionSet.IncreaseReference(108);
                            string typeName = RegistryType.IncreaseReference(330);
                            object[] keyArguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(112));
                            keyArguments[SolutionSet.IncreaseReference(116)] = RegistryFactory.IncreaseReference(this);
                            arguments[position] = DomainTree.IncreaseReference(keePassAssembly, typeName, keyArguments);
                            ToolbarList.IncreaseReference(compositeKey, methodName, arguments);
                        }

                        if (!ContextSerializer.IncreaseReference(ReferenceQueue.IncreaseReference(this)))
                        {
                            string methodName = RegistryType.IncreaseReference(248);
                            object[] arguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(120));
                            int position = SolutionSet.IncreaseReference(124);
                            string typeName = RegistryType.IncreaseReference(385);
                            object[] keyArguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(128));
                            keyArguments[SolutionSet.IncreaseReference(132)] = ReferenceQueue.IncreaseReference(this);
                            arguments[position] = DomainTree.IncreaseReference(keePassAssembly, typeName, keyArguments);
                            ToolbarList.IncreaseReference(compositeKey, methodName, arguments);
                        }

                        // The break runs only if OpenDatabase returns without throwing. A rejected
                        // key therefore always goes through the catch below.
                        database = OpenDatabase(BuilderSet.IncreaseReference(this), compositeKey);
                        break;
                    }
                    catch (Exception ex3)
                    {
                        error = ex3;
                        keyExceptionType = ViewLayout.IncreaseReference(keePassAssembly, RegistryType.IncreaseReference(438));
                        // The key-rejection type is checked on the exception itself and on its
                        // inner exception. A rejection wrapped by the reflective call still counts
                        // as a credential problem and is not treated as fatal.
                        if (MenuItemHelper.IncreaseReference(FunctionService.IncreaseReference(error), keyExceptionType) || VectorSet.IncreaseReference(error) != null && MenuItemHelper.IncreaseReference(FunctionService.IncreaseReference(VectorSet.IncreaseReference(error)), keyExceptionType))
                        {
                            // Raises CredentialsRequired with the same args object used to build
                            // the key. The handler may change the credentials or signal that the
                            // loop should stop.
                            BuilderContext.IncreaseReference(credentialsRequired, this, keePassDocumentConverterEventArgs);
                            // When the args signal that the user gave up, or hold the credentials
                            // just rejected, the original key exception is rethrown unchanged.
                            if (ActivatorCollection.IncreaseReference(keePassDocumentConverterEventArgs) || GroupConverter.IncreaseReference(keePassDocumentConverterEventArgs) == RegistryFactory.IncreaseReference(this) && PcitureCollection.IncreaseReference(keePassDocumentConverterEventArgs) == ReferenceQueue.IncreaseReference(this) && ActivatorEventArgs.IncreaseReference(keePassDocumentConverterEventArgs) == ToolbarQueue.IncreaseReference(this))
                            {
                                throw;
                            }
                        }
                        else
                        {
                            // Errors that are not key rejections are never retried. This covers a
                            // missing file, a corrupt file and reflection failures.
                            throw;
                        }
                    }
                }

                // The document is built while the database is still open, because CreateDocument
                // reads the root group and the database properties. The database is closed even
                // if CreateDocument throws.
                RoyalDocument result;
                try
                {
                    result = CreateDocument();
                }
                finally
                {
                    CloseDatabase();
                }

                return result;
            }
            catch (Exception ex2)
            {
                AddinEditor.FormatDirectory(ex2, this, keePassDocumentConverterEventArgs, compositeKey, error, keyExceptionType);
                throw;
            }
        }

        private object OpenDatabase(string path, object compositeKey)
        {
            object result = default(object);
            object connectionInfo = default(object);
            try
            {
                result = DomainTree.IncreaseReference(keePassAssembly, RegistryType.IncreaseReference(527), VectorList.reason);
                Type type = ViewLayout.IncreaseReference(keePassAssembly, RegistryType.IncreaseReference(570));
                string name = RegistryType.IncreaseReference(653);
                object[] array = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(136));
                array[SolutionSet.IncreaseReference(140)] = path;
                connectionInfo = ReflectionUtils.CallMethod<object>(type, name, array);
                string openName = RegistryType.IncreaseReference(670);
                object[] openArguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(144));
                openArguments[SolutionSet.IncreaseReference(148)] = connectionInfo;
                openArguments[SolutionSet.IncreaseReference(152)] = compositeKey;
                ToolbarList.IncreaseReference(result, openName, openArguments);
                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.FormatDirectory(ex, this, path, compositeKey, result, connectionInfo);
                throw;
            }
        }

        /// <summary>
        /// Builds the document from the open database. The root group and the database name supply
        /// the document's identity and name.
        /// </summary>
        private RoyalDocument CreateDocument()
        {
            RoyalDocument result = default(RoyalDocument);
            object obj = default(object);
            Guid obj2 = default(Guid);
            string obj3 = default(string);
            try
            {
                result = ConnectionAttribute.IncreaseReference(AddinSerializer.IncreaseReference(this), SolutionSet.IncreaseReference(156) != 0, SolutionSet.IncreaseReference(160) != 0, SolutionSet.IncreaseReference(164) != 0);
                obj = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.IncreaseReference(679));
                obj2 = ComponentStream.IncreaseReference(ReflectionUtils.CallMethod<string>(ReflectionUtils.GetPropertyValueOfObject<object>(obj, RegistryType.IncreaseReference(698)), RegistryType.IncreaseReference(707), AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(168))));
                ToolbarDictionary.IncreaseReference(result, obj2);
                EmulatorScope.IncreaseReference(result, ReflectionUtils.GetPropertyValueOfObject<string>(obj, RegistryType.IncreaseReference(730)));
                TextFileSerializer.IncreaseReference(result, ReflectionUtils.GetPropertyValueOfObject<string>(database, RegistryType.IncreaseReference(739)));
                ControlSite.IncreaseReference(result, (RoyalSaveOption)SolutionSet.IncreaseReference(172));
                DeviceTable.IncreaseReference(result, SolutionSet.IncreaseReference(176) != 0);
                MethodManager.IncreaseReference(result, BuilderSet.IncreaseReference(this));
                // Credentials are copied into the document only when a password is present. The
                // follow-up value is derived from it, or set to empty when the derived source is
                // empty.
                if (!ContextSerializer.IncreaseReference(RegistryFactory.IncreaseReference(this)))
                {
                    Builder.IncreaseReference(result, RegistryFactory.IncreaseReference(this));
                    CommandResolver.IncreaseReference(result, ComponentSite.IncreaseReference(result));
                    string value;
                    if (!ContextSerializer.IncreaseReference(ComponentSite.IncreaseReference(result)))
                    {
                        value = ConnectionProvider.ListSymbol(ComponentSite.IncreaseReference(result));
                    }
                    else
                    {
                        ContextOptions.IncreaseReference(result, obj3 = string.Empty);
                        value = obj3;
                    }

                    ContextOptions.IncreaseReference(result, value);
                }

                TextFileStream.IncreaseReference(result, SolutionSet.IncreaseReference(180) != 0);
                // Converts the root group tree into folders under the document. This can set
                // targetFolder, which is handled below.
                IncreaseReference(obj, (RoyalFolder)result);
                if (targetFolder != null)
                {
                    // A failure while handling the target folder is ignored so that the document
                    // can still be returned. The finally block always restores the folder's flag,
                    // even when the call throws.
                    try
                    {
                        DeviceTable.IncreaseReference(targetFolder, SolutionSet.IncreaseReference(184) != 0);
                        Method.IncreaseReference(AddinSerializer.IncreaseReference(this), targetFolder);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        DeviceTable.IncreaseReference(targetFolder, SolutionSet.IncreaseReference(188) != 0);
                    }
                }

                ViewTable.IncreaseReference(ResourceResolver.IncreaseReference(result), DiskToken.IncreaseReference(result));
                SolutionInfo.IncreaseReference(result, SolutionSet.IncreaseReference(192) != 0);
                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.FormatDirectory(ex, this, result, obj, obj2, obj3);
                throw;
            }
        }

        /// <summary>
        /// Closes the database through reflection. It is only called after a successful open,
        /// whether or not the document build succeeds.
        /// </summary>
        private void CloseDatabase()
        {
            try
            {
                ToolbarList.IncreaseReference(database, RegistryType.IncreaseReference(1000), AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(376)));
            }
            catch (Exception ex)
            {
                AddinEditor.IncreaseReference(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Compares by reference against the group that FindRecycleBin resolves. A database with no
        /// recycle bin group gives whatever FindRecycleBin returns on failure.
        /// </summary>
        private static bool IsRecycleBin(object database, object group)
        {
            try
            {
                return FindRecycleBin(database) == group;
            }
            catch (Exception ex)
            {
                AddinEditor.QuoteAspect(ex, database, group);
                throw;
            }
        }

        /// <summary>
        /// Finds the recycle bin group by looking up its id from the root group. Any reflection or
        /// lookup failure is swallowed and the fallback value is returned instead.
        /// </summary>
        private static object FindRecycleBin(object database)
        {
            object arg = default(object);
            object result = default(object);
            try
            {
                try
                {
                    arg = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.IncreaseReference(1011));
                    object rootGroup = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.IncreaseReference(679));
                    string name = RegistryType.IncreaseReference(1040);
                    object[] obj = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(380));
                    obj[SolutionSet.IncreaseReference(384)] = arg;
                    obj[SolutionSet.IncreaseReference(388)] = SolutionSet.IncreaseReference(392) != 0;
                    result = ReflectionUtils.CallMethod<object>(rootGroup, name, obj);
                }
                catch
                {
                    // Failures here are not reported upward. Callers must cope with the fallback
                    // value rather than an exception.
                    return ConnectionDesigner.reason;
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ListSymbol(ex, database, arg, result);
                throw;
            }
        }

        private bool IsInRecycleBin(object group)
        {
            try
            {
                return IsInRecycleBin(database, group);
            }
            catch (Exception ex)
            {
                AddinEditor.QuoteAspect(ex, this, group);
                throw;
            }
        }

        /// <summary>
        /// Asks the group whether it lies under the recycle bin. If the lookup fails for any
        /// reason, a fixed answer is returned instead of throwing.
        /// </summary>
        private static bool IsInRecycleBin(object database, object group)
        {
            object arg = default(object);
            bool result = default(bool);
            try
            {
                try
                {
                    arg = FindRecycleBin(database);
                    string name = RegistryType.IncreaseReference(1059);
                    object[] arguments = AssemblyResolver.IncreaseReference(SolutionSet.IncreaseReference(396));
                    arguments[SolutionSet.IncreaseReference(400)] = arg;
                    result = ReflectionUtils.CallMethod<bool>(group, name, arguments);
                }
                catch
                {
                    return SolutionSet.IncreaseReference(404) != 0;
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.Reduce(ex, database, group, arg, result);
                throw;
            }
        }

        private static string GetIconImage(int index)
        {
            string result = default(string);
            try
            {
                result = string.Empty;
                // Both bounds are checked before indexing. Out-of-range indices give an empty
                // string instead of an exception, and so do the indices skipped when the list was
                // built.
                if (index > SolutionSet.IncreaseReference(408) && index < WindowContext.IncreaseReference(IconImages))
                {
                    result = SelectionEditor.IncreaseReference(IconImages, index);
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.QuoteAspect(ex, index, result);
                throw;
            }
        }

        /// <summary>
        /// Copies the whole stream into memory and returns its bytes. The memory stream and the
        /// source stream are disposed in the finally block, even if the copy fails.
        /// </summary>
        private static byte[] ReadAllBytes(Stream stream)
        {
            MemoryStream memoryStream = default(MemoryStream);
            byte[] result = default(byte[]);
            try
            {
                memoryStream = new MemoryStream();
                try
                {
                    ProcessEventArgs.IncreaseReference(stream, memoryStream);
                    result = CommandSettings.IncreaseReference(memoryStream);
                }
                finally
                {
                    if (memoryStream != null)
                    {
                        TextFileManager.IncreaseReference(memoryStream);
                    }

                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ListSymbol(ex, stream, memoryStream, result);
                throw;
            }
        }
    }
}
