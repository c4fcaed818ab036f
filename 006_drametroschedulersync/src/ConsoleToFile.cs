/*
 * Redirects console output to a file for as long as the object lives, and puts the earlier writer
 * back on Dispose. The constructor saves Console.Out, opens the file and swaps the output. If that
 * fails, it reports the error on the unchanged console and disposes itself.
 */
using System;
using System.IO;

namespace drametro.scheduler.sync
{
    class ConsoleToFile : IDisposable
    {
        private FileStream _Streamer = null;
        private StreamWriter _Writer = null;
        private readonly TextWriter _OldOut;

        public ConsoleToFile(string fileName)
        {
            if( String.IsNullOrEmpty(fileName) )
            {
                // With a null or empty name nothing is redirected and _OldOut stays null, so
                // Dispose leaves Console.Out alone.
                return;
            }

            _OldOut = Console.Out;

            try
            {
                // Create truncates, so no old bytes of a longer run stay after the new text.
                _Streamer = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                _Writer = new StreamWriter(_Streamer);

                Console.SetOut(_Writer);
            }
            catch( Exception e)
            {
                Console.WriteLine("Cannot open '"+fileName+"' for writing");
                Console.WriteLine(e.Message);

                this.Dispose();
            }
        }

        public void Dispose()
        {
            try
            {
                if (_Writer != null)
                {
                    // Closing the writer first flushes its buffered text into the stream before
                    // the stream itself is closed.
                    _Writer.Close();
                    _Writer.Dispose();
                    _Writer = null;
                }

                if (_Streamer != null)
                {
                    _Streamer.Close();
                    _Streamer.Dispose();
                    _Streamer = null;
                }
            }
            finally
            {
                // Runs even if closing throws, so console output is restored whenever redirection
                // was attempted.
                if (_OldOut != null)
                {
                    Console.SetOut(_OldOut);
                }
            }

        }
    }
}
