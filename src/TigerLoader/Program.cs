/*
 * Runs the loader from the command line. It wires the core's report, progress and certificate
 * events to the console and applies each option to the core as it is parsed. It then either prints
 * the supported commands or runs one script file or one command line, and maps the result to an
 * exit code. Any parse error prints its message and the usage text to standard error and returns
 * FATAL_ERROR.
 */
using System;
using TigerLoaderCore.PublicCore;
using TigerLoaderCoreUtils;

namespace TigerLoader
{
    /// <summary>
    /// TigerLoader.exe [options] &lt;script file&gt; | [options] -command "&lt;line&gt;" | -commands
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "Usage: TigerLoader.exe [options] <script file>\n" +
            "       TigerLoader.exe [options] -command \"<command line>\"\n" +
            "       TigerLoader.exe -commands\n" +
            "Options: -ip <address> -prodinfo <file> -eeprom <file> -pluscode <codes> -ordnum <number>\n" +
            "         -updateinstructions <file> -logfile <file> -outputfile <file>\n" +
            "         -silent -reportfwupdateprogress -debug";

        public static int Main(string[] args)
        {
            CoreFacade core = new CoreFacade();
            core.ReportEventEvent += message => Console.WriteLine(message);
            core.UpdateProgressEvent += progress => Console.WriteLine("Progress: {0}%", progress);
            // Each certificate the core raises is accepted by setting Valid to true after its
            // subject is printed; no prompt is shown.
            core.AcceptSSLCertificateEvent += certificate =>
            {
                Console.WriteLine("Accepting the IED's certificate: {0}", certificate.Certificate.Subject);
                certificate.Valid = true;
            };

            string script = null;
            string command = null;
            bool listCommands = false;
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i];
                // Options match case-insensitively, while the raw argument is kept for messages
                // and as the script path.
                string option = args[i].ToLowerInvariant();
                // Four flags take no value. Every other dash argument, unknown ones included,
                // needs the next argument before the switch runs, so "-foo" as the last argument
                // reports a missing value rather than an unknown option.
                bool needsValue = option != "-silent" && option != "-reportfwupdateprogress" && option != "-debug" && option != "-commands";
                if (!option.StartsWith("-"))
                {
                    if (script != null)
                        return Fail("More than one script file given.");
                    script = args[i];
                    continue;
                }
                if (needsValue && i + 1 >= args.Length)
                    return Fail("Option " + args[i] + " needs a value.");
                // Advancing i here keeps the value out of the loop, so "-logfile run.log s.txt"
                // leaves s.txt as the only positional argument.
                string value = needsValue ? args[++i] : null;

                bool ok;
                switch (option)
                {
                    case "-ip": ok = core.SetIP(value); break;
                    case "-prodinfo": ok = core.SetProdInfo(value); break;
                    case "-eeprom": ok = core.SetEeprom(value); break;
                    case "-pluscode": ok = core.SetPlusCode(value); break;
                    case "-ordnum": ok = core.SetOrdNum(value); break;
                    case "-updateinstructions": ok = core.SetUpdateInstructions(value); break;
                    case "-logfile": ok = core.SetLogfile(value); break;
                    case "-outputfile": ok = core.SetOutputFile(value); break;
                    case "-silent": ok = core.SetSilent(); break;
                    case "-reportfwupdateprogress": ok = core.SetReportFwUpdateProgress(); break;
                    case "-debug": ok = core.SetDebug(); break;
                    case "-commands": ok = listCommands = true; break;
                    case "-command": ok = true; command = value; break;
                    default: return Fail("Unknown option " + args[i] + ".");
                }
                if (!ok)
                    return Fail("Option " + name + " failed.");
            }

            // The listing takes precedence over any script or command given with it, and nothing
            // else runs.
            if (listCommands)
            {
                foreach (string supported in core.GetSupportedCommands())
                    Console.WriteLine(supported);
                return ExitCodes.SUCCESS;
            }
            // The two sides are equal when both or neither are set, so exactly one of script and
            // command must be given.
            if ((script == null) == (command == null))
                return Fail("Give either a script file or -command.");

            bool result = command != null ? core.ExecuteCommand(command) : core.ExecuteScript(script);
            Console.WriteLine(result ? "Result: SUCCESS" : "Result: FAILED");
            return result ? ExitCodes.SUCCESS : ExitCodes.FAILED;
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            Console.Error.WriteLine(Usage);
            return ExitCodes.FATAL_ERROR;
        }
    }
}
