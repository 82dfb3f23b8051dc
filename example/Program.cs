/*
 * Reads a verb from the first argument and runs one job with the remaining arguments. The import
 * verb prints the tree of a converted document, and the dialog verb runs the export window over a
 * FileToken. Each other verb prints what ConnectionProvider returns for the given text. An absent
 * or unknown verb prints the usage text and gives exit code 2.
 */
using System;
using System.Windows.Forms;
using CytaTro.KeePass;
using RoyalDocumentLibrary;

namespace Example
{
    /// <summary>
    /// Does the host application's part for each job of the library, one verb a job. Where a job
    /// stops, the exception chain is printed and the exit code is 1.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment for the window that the dialog verb
        /// runs.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                // With no arguments the empty string matches no case, so the usage text is
                // printed. A known verb given too few arguments instead throws
                // IndexOutOfRangeException when args is read, and the catch turns that into exit
                // code 1.
                switch (args.Length > 0 ? args[0] : string.Empty)
                {
                    case "import":
                        // The last argument becomes the handler that answers credential requests.
                        // The document's name is printed on its own line, then its tree is printed
                        // two spaces in.
                        RoyalDocument document = EditorTable.StartClient(args[1], args[2], new RoyalStore(), SupplyPassword(args[3]));
                        Console.WriteLine(document.Name);
                        Print(document, "  ");
                        break;
                    case "dialog":
                        FileToken token = new FileToken(args[1], args[2], new RoyalStore());
                        // The handler is attached before the window runs, so it is already in
                        // place for any request made while the window is open.
                        token.CredentialsRequired += SupplyPassword(args[3]);
                        ActivatorService control = new ActivatorService();
                        control.converter = token;
                        // The using block disposes the form once Application.Run returns, which
                        // happens when the window closes.
                        using (EmulatorEventArgs dialog = new EmulatorEventArgs())
                        {
                            dialog.m_control = control;
                            Application.Run(dialog);
                        }
                        break;
                    case "encrypt":
                        Console.WriteLine(ConnectionProvider.Encrypt(args[1], args[2]));
                        break;
                    case "decrypt":
                        Console.WriteLine(ConnectionProvider.Decrypt(args[1], args[2]));
                        break;
                    case "hash":
                        Console.WriteLine(ConnectionProvider.Hash(args[1]));
                        break;
                    case "score":
                        Console.WriteLine(ConnectionProvider.ScorePassword(args[1]));
                        break;
                    default:
                        Console.Error.WriteLine("usage: Example.exe import|dialog <KeePass.exe> <database> <password>");
                        Console.Error.WriteLine("       Example.exe encrypt|decrypt <text> <password>");
                        Console.Error.WriteLine("       Example.exe hash|score <text>");
                        return 2;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Prints the outermost exception first, then each InnerException on its own line.
                // For example, a wrapper around an IOException prints two lines.
                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message);
                }
                return 1;
            }
        }

        /// <summary>
        /// Answers the first rejection of the database key with the password, and gives up on
        /// the next one.
        /// </summary>
        static EventHandler<KeePassDocumentConverterEventArgs> SupplyPassword(string password)
        {
            return delegate(object sender, KeePassDocumentConverterEventArgs e)
            {
                // On the first request e.Password is not yet this password, so it is set. A
                // request whose args already hold this password means the key was refused, so
                // asking stops.
                if (e.Password == password)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Password = password;
                }
            };
        }

        /// <summary>
        /// Goes depth-first and adds two spaces per level. Each subfolder is printed with its whole
        /// content before the next one, and this level's credentials come last. For example, a
        /// folder Web holding one credential prints "  Web/" and then "    Site (user)".
        /// </summary>
        static void Print(RoyalFolder folder, string indent)
        {
            foreach (RoyalFolder child in folder.Folders)
            {
                Console.WriteLine(indent + child.Name + "/");
                Print(child, indent + "  ");
            }
            foreach (RoyalCredential credential in folder.Credentials)
            {
                Console.WriteLine(indent + credential.Name + " (" + credential.UserName + ")");
            }
        }
    }
}
