/*
 * Turns a database file into a RoyalDocument by driving an externally loaded assembly through
 * reflection. A FileToken gets that assembly either by loading the bytes of a file or as an
 * Assembly the caller already holds. ConvertToDocument builds a composite key from the current
 * credentials, opens the database, and asks CredentialsRequired handlers for other credentials
 * when the key is rejected. It then builds the document while the database is open and closes it
 * afterwards. Type names, member names and array sizes for reflection come from
 * RegistryType.ReadString and SolutionSet.ReadInt32, and the icon tables are static and shared by
 * every instance.
 */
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
        /// <summary>
        /// Resolves every reflected type used below; GetType is called with throwOnError true, so a
        /// name the assembly lacks throws instead of returning null.
        /// </summary>
        private Assembly keePassAssembly;

        /// <summary>
        /// Holds the opened database between OpenDatabase and CloseDatabase; ConvertToDocument
        /// resets it to null before each conversion, and CreateDocument, CloseDatabase and the
        /// instance IsInRecycleBin read it.
        /// </summary>
        private object database;

        /// <summary>
        /// When non-null after ConvertGroup returns, CreateDocument selects this folder in
        /// RoyalStore.
        /// </summary>
        private RoyalFolder targetFolder;

        /// <summary>
        /// Empty when the instance was built from an already loaded assembly, since no file is read
        /// then.
        /// </summary>
        private string keePassFilePath;

        /// <summary>
        /// The database file opened by ConvertToDocument; it is also passed to the event args and
        /// stored as the document's SourceFile.
        /// </summary>
        private string filePath;

        private RoyalStore royalStore;

        /// <summary>
        /// Replaced from the event args on every open attempt, then compared with them after
        /// CredentialsRequired to see whether a handler supplied new credentials.
        /// </summary>
        private string password;

        private string keyFilePath;

        private bool useWindowsAccount;

        /// <summary>
        /// Starts as an empty delegate that no subscriber can remove, so the field stays non-null
        /// through add and remove and ConvertToDocument can invoke it without a null check.
        /// </summary>
        private EventHandler<KeePassDocumentConverterEventArgs> credentialsRequired = delegate { };

        /// <summary>
        /// Filled once by the static constructor at slots given by lookups; IconImages turns each
        /// slot into an image by using its name as a resource suffix.
        /// </summary>
        private static readonly string[] iconNames;

        /// <summary>
        /// Null until IconImages first runs; afterwards holds one Base64 string per visited icon
        /// slot, empty where no image was loaded.
        /// </summary>
        private static List<string> iconImages;

        /// <summary>
        /// The six names are read once in the static constructor and gathered into knownFieldNames.
        /// knownFieldName2 uses the same lookup that CreateDocument uses for the database property
        /// copied into Description.
        /// </summary>
        private static readonly string knownFieldName1;

        private static readonly string knownFieldName2;

        private static readonly string knownFieldName3;

        private static readonly string knownFieldName4;

        private static readonly string knownFieldName5;

        private static readonly string knownFieldName6;

        /// <summary>
        /// Holds knownFieldName1 to knownFieldName6 in that order; duplicate names would be kept as
        /// they are.
        /// </summary>
        private static readonly List<string> knownFieldNames;

        /// <summary>
        /// Each property wraps its field in the class's report-and-rethrow pattern; the setters are
        /// private, so values change only inside FileToken, in the constructors and in
        /// ConvertToDocument.
        /// </summary>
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The store handed to the RoyalDocument constructor and used to select targetFolder.
        /// </summary>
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// CreateDocument reads this after the open succeeds, so the document gets the password of
        /// the attempt that actually opened the database.
        /// </summary>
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// When true, ConvertToDocument adds an extra key part, built with a parameterless
        /// constructor, before the password and key file parts.
        /// </summary>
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
                    AddinEditor.ReportException(ex, this);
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
                    AddinEditor.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Subscribing is lock-free: the current list is read, combined with value, and swapped in
        /// only if the field still holds what was read; otherwise the loop retries with the newer
        /// list. Example: threads adding A and B both read D; the first swaps in D+A, the second's
        /// CompareExchange returns D+A rather than D, so it loops and swaps in D+A+B.
        /// </summary>
        internal event EventHandler<KeePassDocumentConverterEventArgs> CredentialsRequired
        {
            add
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
                        value2 = eventHandler2 + value;
                        eventHandler = Interlocked.CompareExchange(ref credentialsRequired, value2, eventHandler2);
                    }
                    while ((object)eventHandler != eventHandler2);
                }
                catch (Exception ex)
                {
                    AddinEditor.ReportException(ex, this, value, eventHandler, eventHandler2, value2);
                    throw;
                }
            }
            // Uses the same compare-and-swap loop with delegate removal. Removing a handler that
            // is not subscribed yields an unchanged list, and the swap still succeeds on the first
            // pass unless another thread changed the field meanwhile.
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
                        value2 = eventHandler2 - value;
                        eventHandler = Interlocked.CompareExchange(ref credentialsRequired, value2, eventHandler2);
                    }
                    while ((object)eventHandler != eventHandler2);
                }
                catch (Exception ex)
                {
                    AddinEditor.ReportException(ex, this, value, eventHandler, eventHandler2, value2);
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs once before the type is first used. Each pair of lookups gives a slot and a
        /// resource name; slots no line assigns stay null, and if two lookups yield the same slot
        /// the later name wins. A failure here surfaces as TypeInitializationException on every
        /// later use of FileToken.
        /// </summary>
        static FileToken()
        {
            iconNames = new string[SolutionSet.ReadInt32(412)];
            iconNames[SolutionSet.ReadInt32(416)] = RegistryType.ReadString(1086);
            iconNames[SolutionSet.ReadInt32(420)] = RegistryType.ReadString(1119);
            iconNames[SolutionSet.ReadInt32(424)] = RegistryType.ReadString(1166);
            iconNames[SolutionSet.ReadInt32(428)] = RegistryType.ReadString(1219);
            iconNames[SolutionSet.ReadInt32(432)] = RegistryType.ReadString(1248);
            iconNames[SolutionSet.ReadInt32(436)] = RegistryType.ReadString(1279);
            iconNames[SolutionSet.ReadInt32(440)] = RegistryType.ReadString(1322);
            iconNames[SolutionSet.ReadInt32(444)] = RegistryType.ReadString(1349);
            iconNames[SolutionSet.ReadInt32(448)] = RegistryType.ReadString(1374);
            iconNames[SolutionSet.ReadInt32(452)] = RegistryType.ReadString(1403);
            iconNames[SolutionSet.ReadInt32(456)] = RegistryType.ReadString(1436);
            iconNames[SolutionSet.ReadInt32(460)] = RegistryType.ReadString(1467);
            iconNames[SolutionSet.ReadInt32(464)] = RegistryType.ReadString(1496);
            iconNames[SolutionSet.ReadInt32(468)] = RegistryType.ReadString(1535);
            iconNames[SolutionSet.ReadInt32(472)] = RegistryType.ReadString(1570);
            iconNames[SolutionSet.ReadInt32(476)] = RegistryType.ReadString(1611);
            iconNames[SolutionSet.ReadInt32(480)] = RegistryType.ReadString(1642);
            iconNames[SolutionSet.ReadInt32(484)] = RegistryType.ReadString(1691);
            iconNames[SolutionSet.ReadInt32(488)] = RegistryType.ReadString(1734);
            iconNames[SolutionSet.ReadInt32(492)] = RegistryType.ReadString(1765);
            iconNames[SolutionSet.ReadInt32(496)] = RegistryType.ReadString(1806);
            iconNames[SolutionSet.ReadInt32(500)] = RegistryType.ReadString(1831);
            iconNames[SolutionSet.ReadInt32(504)] = RegistryType.ReadString(1868);
            iconNames[SolutionSet.ReadInt32(508)] = RegistryType.ReadString(1895);
            iconNames[SolutionSet.ReadInt32(512)] = RegistryType.ReadString(1922);
            iconNames[SolutionSet.ReadInt32(516)] = RegistryType.ReadString(1977);
            iconNames[SolutionSet.ReadInt32(520)] = RegistryType.ReadString(2016);
            iconNames[SolutionSet.ReadInt32(524)] = RegistryType.ReadString(2049);
            iconNames[SolutionSet.ReadInt32(528)] = RegistryType.ReadString(2088);
            iconNames[SolutionSet.ReadInt32(532)] = RegistryType.ReadString(2123);
            iconNames[SolutionSet.ReadInt32(536)] = RegistryType.ReadString(2158);
            iconNames[SolutionSet.ReadInt32(540)] = RegistryType.ReadString(2189);
            iconNames[SolutionSet.ReadInt32(544)] = RegistryType.ReadString(2224);
            iconNames[SolutionSet.ReadInt32(548)] = RegistryType.ReadString(2253);
            iconNames[SolutionSet.ReadInt32(552)] = RegistryType.ReadString(2276);
            iconNames[SolutionSet.ReadInt32(556)] = RegistryType.ReadString(2311);
            iconNames[SolutionSet.ReadInt32(560)] = RegistryType.ReadString(2336);
            iconNames[SolutionSet.ReadInt32(564)] = RegistryType.ReadString(2359);
            iconNames[SolutionSet.ReadInt32(568)] = RegistryType.ReadString(2398);
            iconNames[SolutionSet.ReadInt32(572)] = RegistryType.ReadString(2441);
            iconNames[SolutionSet.ReadInt32(576)] = RegistryType.ReadString(2472);
            iconNames[SolutionSet.ReadInt32(580)] = RegistryType.ReadString(2507);
            iconNames[SolutionSet.ReadInt32(584)] = RegistryType.ReadString(2542);
            iconNames[SolutionSet.ReadInt32(588)] = RegistryType.ReadString(2577);
            iconNames[SolutionSet.ReadInt32(592)] = RegistryType.ReadString(2612);
            iconNames[SolutionSet.ReadInt32(596)] = RegistryType.ReadString(2641);
            iconNames[SolutionSet.ReadInt32(600)] = RegistryType.ReadString(2670);
            iconNames[SolutionSet.ReadInt32(604)] = RegistryType.ReadString(2695);
            iconNames[SolutionSet.ReadInt32(608)] = RegistryType.ReadString(2728);
            iconNames[SolutionSet.ReadInt32(612)] = RegistryType.ReadString(2757);
            iconNames[SolutionSet.ReadInt32(616)] = RegistryType.ReadString(2806);
            iconNames[SolutionSet.ReadInt32(620)] = RegistryType.ReadString(2843);
            iconNames[SolutionSet.ReadInt32(624)] = RegistryType.ReadString(2878);
            iconNames[SolutionSet.ReadInt32(628)] = RegistryType.ReadString(2913);
            iconNames[SolutionSet.ReadInt32(632)] = RegistryType.ReadString(2940);
            iconNames[SolutionSet.ReadInt32(636)] = RegistryType.ReadString(2975);
            iconNames[SolutionSet.ReadInt32(640)] = RegistryType.ReadString(3010);
            iconNames[SolutionSet.ReadInt32(644)] = RegistryType.ReadString(3051);
            iconNames[SolutionSet.ReadInt32(648)] = RegistryType.ReadString(3086);
            iconNames[SolutionSet.ReadInt32(652)] = RegistryType.ReadString(3111);
            iconNames[SolutionSet.ReadInt32(656)] = RegistryType.ReadString(3166);
            iconNames[SolutionSet.ReadInt32(660)] = RegistryType.ReadString(3199);
            iconNames[SolutionSet.ReadInt32(664)] = RegistryType.ReadString(3232);
            iconNames[SolutionSet.ReadInt32(668)] = RegistryType.ReadString(3255);
            iconNames[SolutionSet.ReadInt32(672)] = RegistryType.ReadString(3286);
            iconNames[SolutionSet.ReadInt32(676)] = RegistryType.ReadString(3313);
            iconNames[SolutionSet.ReadInt32(680)] = RegistryType.ReadString(3332);
            iconNames[SolutionSet.ReadInt32(684)] = RegistryType.ReadString(3359);
            iconNames[SolutionSet.ReadInt32(688)] = RegistryType.ReadString(3398);
            knownFieldName1 = RegistryType.ReadString(846);
            knownFieldName2 = RegistryType.ReadString(739);
            knownFieldName3 = RegistryType.ReadString(857);
            knownFieldName4 = RegistryType.ReadString(874);
            knownFieldName5 = RegistryType.ReadString(775);
            knownFieldName6 = RegistryType.ReadString(891);
            knownFieldNames = new List<string>();
            knownFieldNames.Add(knownFieldName1);
            knownFieldNames.Add(knownFieldName2);
            knownFieldNames.Add(knownFieldName3);
            knownFieldNames.Add(knownFieldName4);
            knownFieldNames.Add(knownFieldName5);
            knownFieldNames.Add(knownFieldName6);
        }

        /// <summary>
        /// Loads the assembly at once, so a missing or unreadable file makes the constructor throw
        /// after LoadKeePassAssembly reports it.
        /// </summary>
        internal FileToken(string keePassFilePath, string filePath, RoyalStore royalStore)
        {
            KeePassFilePath = keePassFilePath;
            FilePath = filePath;
            RoyalStore = royalStore;
            LoadKeePassAssembly();
        }

        /// <summary>
        /// Reuses an assembly the caller already holds, so no file is read and KeePassFilePath
        /// stays empty.
        /// </summary>
        internal FileToken(Assembly keePassAssembly, string filePath, RoyalStore royalStore)
        {
            KeePassFilePath = string.Empty;
            FilePath = filePath;
            RoyalStore = royalStore;
            this.keePassAssembly = keePassAssembly;
        }

        private static List<string> IconImages
        {
            get
            {
                int index = default(int);
                string image = default(string);
                try
                {
                    // The icon list is built once, on first use, and shared by all instances.
                    // There is no lock, so two threads that arrive first at the same time may each
                    // build a list; a list is published only once it is full.
                    if (iconImages == null)
                    {
                        // One entry is added per visited index, skipped ones included, so a
                        // skipped icon still takes a slot and entries after it keep their place.
                        List<string> images = new List<string>();
                        index = SolutionSet.ReadInt32(80);
                        while (index < iconNames.Length)
                        {
                            image = string.Empty;
                            // Index 0 and the two looked-up indices get no image and keep the
                            // empty string.
                            if (index != 0 && index != SolutionSet.ReadInt32(84) && index != SolutionSet.ReadInt32(88))
                            {
                                try
                                {
                                    // A null slot or a name with no matching resource makes
                                    // GetManifestResourceStream return null; ReadAllBytes then
                                    // throws when copying, reports it, and the empty catch below
                                    // leaves the entry empty.
                                    XmlFileService.Initialize();
                                    image = Convert.ToBase64String(ReadAllBytes(typeof(FileToken).Assembly.GetManifestResourceStream(RegistryType.ReadString(118) + iconNames[index])));
                                }
                                catch (Exception)
                                {
                                }
                            }

                            images.Add(image);
                            // The step is looked up too; the loop ends once index reaches
                            // iconNames.Length.
                            index += SolutionSet.ReadInt32(92);
                        }

                        iconImages = images;
                    }

                    return iconImages;
                }
                catch (Exception ex)
                {
                    // Only index and image are reported, since the property is static and has no
                    // instance to pass.
                    AddinEditor.ReportException(ex, index, image);
                    throw;
                }
            }
        }

        /// <summary>
        /// Loading from a byte array means the loader does not keep the file open; each call loads
        /// a separate copy into the current AppDomain, so every FileToken built from a path gets
        /// its own copy.
        /// </summary>
        private void LoadKeePassAssembly()
        {
            try
            {
                keePassAssembly = AppDomain.CurrentDomain.Load(File.ReadAllBytes(KeePassFilePath));
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, this);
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
            // Locals are declared before the try so the outer catch can hand their last values to
            // ReportException.
            KeePassDocumentConverterEventArgs keePassDocumentConverterEventArgs = default(KeePassDocumentConverterEventArgs);
            object compositeKey = default(object);
            Exception error = default(Exception);
            Type keyExceptionType = default(Type);
            try
            {
                // Cleared first so that a failed open leaves no database from an earlier call in
                // the field.
                database = null;
                // The first attempt uses whatever credentials the args hold after construction;
                // later attempts use what a handler wrote into this same object.
                keePassDocumentConverterEventArgs = new KeePassDocumentConverterEventArgs(FilePath);
                // This loop only ends when the database opens (the break after OpenDatabase) or an
                // exception is rethrown. A rejection is rethrown when no handler changed the
                // rejected credentials, so a key is never tried twice in a row.
                while (true)
                {
                    try
                    {
                        // A fresh composite key on each pass, so parts added for rejected
                        // credentials are not carried into the next attempt.
                        compositeKey = Activator.CreateInstance(keePassAssembly.GetType(RegistryType.ReadString(191), true), null);
                        Password = keePassDocumentConverterEventArgs.Password;
                        KeyFilePath = keePassDocumentConverterEventArgs.KeyFilePath;
                        UseWindowsAccount = keePassDocumentConverterEventArgs.UseWindowsAccount;
                        // Parts are added in this order: the extra part when UseWindowsAccount is
                        // set, then the password, then the key file; any combination of them,
                        // including none, may end up in the key.
                        if (UseWindowsAccount)
                        {
                            string methodName = RegistryType.ReadString(248);
                            object[] arguments = new object[SolutionSet.ReadInt32(96)];
                            arguments[SolutionSet.ReadInt32(100)] = Activator.CreateInstance(keePassAssembly.GetType(RegistryType.ReadString(269), true), null);
                            ReflectionUtils.CallMethod<object>(compositeKey, methodName, arguments);
                        }

                        // A null or empty password adds no password part.
                        if (!string.IsNullOrEmpty(Password))
                        {
                            string methodName = RegistryType.ReadString(248);
                            object[] arguments = new object[SolutionSet.ReadInt32(104)];
                            int position = SolutionSet.ReadInt32(108);
                            string typeName = RegistryType.ReadString(330);
                            object[] keyArguments = new object[SolutionSet.ReadInt32(112)];
                            keyArguments[SolutionSet.ReadInt32(116)] = Password;
                            // The password goes to the part's constructor; Activator picks the
                            // constructor that matches the argument array.
                            arguments[position] = Activator.CreateInstance(keePassAssembly.GetType(typeName, true), keyArguments);
                            ReflectionUtils.CallMethod<object>(compositeKey, methodName, arguments);
                        }

                        // A null or empty key file path likewise adds no part; a path the part's
                        // constructor rejects fails inside this try and is judged below like any
                        // other error.
                        if (!string.IsNullOrEmpty(KeyFilePath))
                        {
                            string methodName = RegistryType.ReadString(248);
                            object[] arguments = new object[SolutionSet.ReadInt32(120)];
                            int position = SolutionSet.ReadInt32(124);
                            string typeName = RegistryType.ReadString(385);
                            object[] keyArguments = new object[SolutionSet.ReadInt32(128)];
                            keyArguments[SolutionSet.ReadInt32(132)] = KeyFilePath;
                            arguments[position] = Activator.CreateInstance(keePassAssembly.GetType(typeName, true), keyArguments);
                            ReflectionUtils.CallMethod<object>(compositeKey, methodName, arguments);
                        }

                        // database is set only when OpenDatabase returns, and the break is the
                        // loop's only normal exit.
                        database = OpenDatabase(FilePath, compositeKey);
                        break;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        // The match uses exact type equality, so subclasses of the key exception
                        // type are not treated as key failures; one level of wrapping is looked
                        // through via InnerException. If resolving the type itself throws, that
                        // new exception leaves the loop instead of the original.
                        keyExceptionType = keePassAssembly.GetType(RegistryType.ReadString(438), true);
                        if (error.GetType() == keyExceptionType || error.InnerException != null && error.InnerException.GetType() == keyExceptionType)
                        {
                            // Handlers run synchronously and answer by changing the args in place.
                            // Example: the password in the args is rejected; a handler writes a
                            // new one, the comparison below sees the change, and the loop tries
                            // again; if the handler leaves the rejected password, the key
                            // exception is rethrown.
                            credentialsRequired(this, keePassDocumentConverterEventArgs);
                            // When the args signal that the user gave up, or hold the credentials
                            // just rejected, the original key exception is rethrown unchanged.
                            if (keePassDocumentConverterEventArgs.Cancel || keePassDocumentConverterEventArgs.Password == Password && keePassDocumentConverterEventArgs.KeyFilePath == KeyFilePath && keePassDocumentConverterEventArgs.UseWindowsAccount == UseWindowsAccount)
                            {
                                throw;
                            }
                        }
                        else
                        {
                            // Any other error, such as a type the assembly lacks, ends the
                            // conversion at once without asking for credentials.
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
            catch (Exception ex)
            {
                // Reports the state of the last attempt, including the last error seen, before
                // rethrowing to the caller.
                AddinEditor.ReportException(ex, this, keePassDocumentConverterEventArgs, compositeKey, error, keyExceptionType);
                throw;
            }
        }

        /// <summary>
        /// Creates the database object with its parameterless constructor, gets a connection object
        /// from a call on a second resolved type, and calls the open method with that connection
        /// object and the composite key. The object is returned only after the open call returns; a
        /// failure is reported and rethrown, and ConvertToDocument then checks it for a key
        /// failure.
        /// </summary>
        private object OpenDatabase(string path, object compositeKey)
        {
            object result = default(object);
            object connectionInfo = default(object);
            try
            {
                result = Activator.CreateInstance(keePassAssembly.GetType(RegistryType.ReadString(527), true), null);
                Type type = keePassAssembly.GetType(RegistryType.ReadString(570), true);
                string name = RegistryType.ReadString(653);
                object[] array = new object[SolutionSet.ReadInt32(136)];
                iconNames[SolutionSet.ReadInt32(140)] = path;
                connectionInfo = ReflectionUtils.CallMethod<object>(type, name, array);
                string openName = RegistryType.ReadString(670);
                object[] openArguments = new object[SolutionSet.ReadInt32(144)];
                openArguments[SolutionSet.ReadInt32(148)] = connectionInfo;
                openArguments[SolutionSet.ReadInt32(152)] = compositeKey;
                ReflectionUtils.CallMethod<object>(result, openName, openArguments);
                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, this, path, compositeKey, result, connectionInfo);
                throw;
            }
        }

        /// <summary>
        /// Builds the document from the open database: identity and name from the root group,
        /// description from a database property, the password when one was used, then the groups
        /// through ConvertGroup. The document is added to its store only after everything else is
        /// set, so a failure part way leaves Store.Documents without it.
        /// </summary>
        private RoyalDocument CreateDocument()
        {
            RoyalDocument result = default(RoyalDocument);
            object rootGroup = default(object);
            Guid id = default(Guid);
            try
            {
                // The three flags given to the constructor come from lookups; a non-zero value
                // means true.
                result = new RoyalDocument(RoyalStore, SolutionSet.ReadInt32(156) != 0, SolutionSet.ReadInt32(160) != 0, SolutionSet.ReadInt32(164) != 0);
                rootGroup = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.ReadString(679));
                // The root group's identifier is read, a method on it returns a string, and new
                // Guid parses that string; a string not in a Guid format throws FormatException,
                // which fails the whole conversion.
                id = new Guid(ReflectionUtils.CallMethod<string>(ReflectionUtils.GetPropertyValueOfObject<object>(rootGroup, RegistryType.ReadString(698)), RegistryType.ReadString(707), new object[SolutionSet.ReadInt32(168)]));
                result.ID = id;
                result.Name = ReflectionUtils.GetPropertyValueOfObject<string>(rootGroup, RegistryType.ReadString(730));
                result.Description = ReflectionUtils.GetPropertyValueOfObject<string>(database, RegistryType.ReadString(739));
                result.SaveOption = (RoyalSaveOption)SolutionSet.ReadInt32(172);
                result.IsUpdating = SolutionSet.ReadInt32(176) != 0;
                result.SourceFile = FilePath;
                // With no password used, the document's Password, ConfirmPassword and PasswordHash
                // are left as the constructor set them.
                if (!string.IsNullOrEmpty(Password))
                {
                    result.Password = Password;
                    result.ConfirmPassword = result.Password;
                    string value;
                    if (!string.IsNullOrEmpty(result.Password))
                    {
                        // The hash is stored beside the plain password, and ConfirmPassword
                        // already holds the same value so the pair matches.
                        value = ConnectionProvider.Hash(result.Password);
                    }
                    else
                    {
                        value = string.Empty;
                    }

                    result.PasswordHash = value;
                }

                result.IsEncrypted = SolutionSet.ReadInt32(180) != 0;
                // ConvertGroup receives the root group and the document; targetFolder is checked
                // only after it returns.
                ConvertGroup(rootGroup, result);
                if (targetFolder != null)
                {
                    // A failure to select the folder is swallowed so the document is still added;
                    // the finally restores IsUpdating whether or not Select throws.
                    try
                    {
                        targetFolder.IsUpdating = SolutionSet.ReadInt32(184) != 0;
                        RoyalStore.Select(targetFolder);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        targetFolder.IsUpdating = SolutionSet.ReadInt32(188) != 0;
                    }
                }

                result.Store.Documents.Add(result);
                // IsModified is assigned last, so the value from the lookup is what remains after
                // all the setters above.
                result.IsModified = SolutionSet.ReadInt32(192) != 0;
                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, this, result, rootGroup, id);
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
                // If the close call throws, this exception replaces any exception from
                // CreateDocument, because ConvertToDocument calls CloseDatabase in a finally
                // block.
                ReflectionUtils.CallMethod<object>(database, RegistryType.ReadString(1000), new object[SolutionSet.ReadInt32(376)]);
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Compares by reference with the group FindRecycleBin finds. When that lookup fails it
        /// returns null, so a non-null group is then never reported as the recycle bin.
        /// </summary>
        private static bool IsRecycleBin(object database, object group)
        {
            try
            {
                return FindRecycleBin(database) == group;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, database, group);
                throw;
            }
        }

        /// <summary>
        /// Reads the recycle-bin identifier and the root group from the database and asks the root
        /// group to find the group with that identifier, passing a flag from a lookup. Any failure
        /// in these steps yields null without being reported.
        /// </summary>
        private static object FindRecycleBin(object database)
        {
            object recycleBinId = default(object);
            object result = default(object);
            try
            {
                try
                {
                    recycleBinId = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.ReadString(1011));
                    object rootGroup = ReflectionUtils.GetPropertyValueOfObject<object>(database, RegistryType.ReadString(679));
                    string name = RegistryType.ReadString(1040);
                    object[] arguments = new object[SolutionSet.ReadInt32(380)];
                    arguments[SolutionSet.ReadInt32(384)] = recycleBinId;
                    arguments[SolutionSet.ReadInt32(388)] = SolutionSet.ReadInt32(392) != 0;
                    result = ReflectionUtils.CallMethod<object>(rootGroup, name, arguments);
                }
                catch
                {
                    return null;
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, database, recycleBinId, result);
                throw;
            }
        }

        /// <summary>
        /// Uses whatever the database field holds at the time of the call, that is, the database
        /// opened by the latest ConvertToDocument.
        /// </summary>
        private bool IsInRecycleBin(object group)
        {
            try
            {
                return IsInRecycleBin(database, group);
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, this, group);
                throw;
            }
        }

        /// <summary>
        /// Finds the recycle bin and calls a boolean method on group with it as the argument. Any
        /// failure in finding or calling returns a fallback flag from a lookup instead of being
        /// reported.
        /// </summary>
        private static bool IsInRecycleBin(object database, object group)
        {
            object recycleBin = default(object);
            bool result = default(bool);
            try
            {
                try
                {
                    recycleBin = FindRecycleBin(database);
                    string name = RegistryType.ReadString(1059);
                    object[] arguments = new object[SolutionSet.ReadInt32(396)];
                    arguments[SolutionSet.ReadInt32(400)] = recycleBin;
                    result = ReflectionUtils.CallMethod<bool>(group, name, arguments);
                }
                catch
                {
                    return SolutionSet.ReadInt32(404) != 0;
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, database, group, recycleBin, result);
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string for an index at or below the looked-up lower bound or at or past
        /// the list's end; reading Count builds the icon list on the first call.
        /// </summary>
        private static string GetIconImage(int index)
        {
            string result = default(string);
            try
            {
                result = string.Empty;
                if (index > SolutionSet.ReadInt32(408) && index < IconImages.Count)
                {
                    result = IconImages[index];
                }

                return result;
            }
            catch (Exception ex)
            {
                AddinEditor.ReportException(ex, index, result);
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
                    stream.CopyTo(memoryStream);
                    result = memoryStream.ToArray();
                }
                finally
                {
                    // A null source stream makes CopyTo throw; the finally then disposes only the
                    // memory stream, and the outer catch reports the failure and rethrows it.
                    if (memoryStream != null)
                    {
                        memoryStream.Dispose();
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
                AddinEditor.ReportException(ex, stream, memoryStream, result);
                throw;
            }
        }
    }
}
