using System;
using System.IO;
using Talteno.Valid49.Host;
using Xunit;

// The screens share static state (the admin flag, cached controls), as requests of one application do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talteno.Valid49.Tests
{
    /// <summary>Runs the start as the command line does, signed in as the seed's administrator.</summary>
    public static class Host
    {
        public static string[] Admin = { "--user", "admin", "--password", "admin123" };

        /// <summary>The exit code and what was printed: the rows, or the error message.</summary>
        public static Tuple<int, string> Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            try
            {
                return Tuple.Create(Program.Run(args, output), output.ToString());
            }
            catch (Exception e)
            {
                return Tuple.Create(1, Program.Message(e));
            }
        }

        public static Tuple<int, string> AsAdmin(params string[] args)
        {
            string[] all = new string[Admin.Length + args.Length];
            Admin.CopyTo(all, 0);
            args.CopyTo(all, Admin.Length);
            return Run(all);
        }

        /// <summary>What was printed, failing unless the run ended with the exit code given (0 done, 1 refused).</summary>
        public static string Expect(int code, Tuple<int, string> r)
        {
            Assert.True(r.Item1 == code, r.Item2);
            return r.Item2;
        }

        /// <summary>Runs as admin and gives the output, failing on an error.</summary>
        public static string Ok(params string[] args)
        {
            Tuple<int, string> r = AsAdmin(args);
            if (r.Item1 != 0) throw new Exception(r.Item2);
            return r.Item2;
        }
    }
}
