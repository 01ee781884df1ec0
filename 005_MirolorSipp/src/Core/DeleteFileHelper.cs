/*
 * Deletes a text file and its two JSON companions (.info.json and .history.json) from the client's
 * folders. It first checks that each built path still lies inside its folder, and refuses the
 * whole deletion if any path leads outside.
 */
using Mirolor.Sipp.Core.OSWatcher;
using System;
using System.IO;

using Serilog;
using Serilog.Events;

namespace Mirolor.Sipp.Core
{
    class DeleteFileHelper
    {
        /// <summary>
        /// A failed delete becomes false plus an error log. File.Delete does not throw for a
        /// missing file in an existing folder, so such a file counts as deleted.
        /// </summary>
        private static bool deleteWithoutRaisingException(String file)
        {
            try
            {
                File.Delete(file);
                return true;
            }
            catch (Exception e)
            {
                Log.Error("Errore in cancellazione di " + file + " " + e.Message);                
            }
            return false;
        }

        private static bool isInsideFolder(String baseDir, String file)
        {
            // Both paths are normalized, and the base gets exactly one trailing separator, so a
            // sibling folder whose name starts with the base does not pass. For example, .../testi
            // becomes .../testi/, which is not a prefix of .../testiInfo/a. The comparison ignores
            // case.
            String fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String fullFile = Path.GetFullPath(file);
            return fullFile.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        public static bool deleteFileAndAccessors(String percorso, ISippClientContext context)
        {
            bool ret = true;
            Log.Information("DeleteFileHandler_handlePayload " + percorso);
            String pathTesto = context.getMirolorTestiDir() + "\\" + percorso;
            String pathInfo = context.getMirolorInfoDir() + "\\" + percorso + ".info.json";
            String pathHistory = context.getMirolorInfoDir() + "\\" + percorso + ".history.json";

            if (!isInsideFolder(context.getMirolorTestiDir(), pathTesto)
                || !isInsideFolder(context.getMirolorInfoDir(), pathInfo)
                || !isInsideFolder(context.getMirolorInfoDir(), pathHistory))
            {
                Log.Error("Percorso non valido per la cancellazione: {percorso}", percorso);
                return false;
            }

            // The text file is deleted first, and the companions are tried only if that worked.
            // The history delete is written before && ret so it still runs when the info delete
            // failed. The result is false if any delete failed.
            ret = ret && deleteWithoutRaisingException(pathTesto);
            if (ret)
            {
                ret = ret && deleteWithoutRaisingException(pathInfo) ;
                ret = deleteWithoutRaisingException(pathHistory) && ret;
            }

            Log.Information("DeleteFileHandler Cancellato {percorso}",percorso);
            return ret;
        }

    }
}
