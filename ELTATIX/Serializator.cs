/*
 * Extension helpers that turn objects into XML with XmlSerializer and back again, over files,
 * streams and byte arrays. Other variants let the user pick the file in an Open or Save dialog.
 * Each serializer is built from the generic T at the call site, so data must be read with the same
 * T it was written with.
 */
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ELTATIX
{
    public static class Serializator
    {
        /// <summary>
        /// On Cancel the model passed in is returned unchanged; read errors are not caught here and
        /// reach the caller.
        /// </summary>
        public static T LoadModel<T>(this T model)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (ofd.ShowDialog() != DialogResult.OK) return model;
                return FromFileToModel<T>(ofd.FileName);
            }
        }

        /// <summary>
        /// Returns null both on Cancel and on any failure, showing a message box in the failure
        /// case. With file_ext "xml", the filter becomes "xml files|*.xml".
        /// </summary>
        public static T LoadModel<T>(this T model, string file_ext, string title) where T : class
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = file_ext + " files|*." + file_ext;
                    ofd.DefaultExt = file_ext;
                    ofd.Title = title;

                    if (ofd.ShowDialog() != DialogResult.OK) return null;
                    return FromFileToModel<T>(ofd.FileName);
                }
            }
            catch
            {
                MessageBox.Show("Wrong file!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// The reader's underlying FileStream is passed to the serializer, whose XML reader detects
        /// the encoding itself.
        /// </summary>
        public static T FromFileToModel<T>(string filename)
        {
            using (StreamReader fds = new StreamReader(filename))
            {
                T res = FromStreamToModel<T>(fds.BaseStream);
                fds.Close();
                return res;
            }
        }

        public static T FromBytesToModel<T>(this byte[] data) where T : class,new()
        {      
            MemoryStream ms = new MemoryStream(data);
            ms.Flush();
            ms.Position = 0;
            return FromStreamToModel<T>(ms);
        }

        public static T FromStreamToModel<T>(Stream stream)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(T));
            return (T)formatter.Deserialize(stream);
        }
        /*************************************************************************/

        public static void SaveModel<T>(this T model)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                if (sfd.ShowDialog() != DialogResult.OK) return;
                model.ModelToFile(sfd.FileName);
            }
        }

        public static void SaveModel<T>(this T model, string file_ext, string title)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = file_ext + " files|*." + file_ext;
                sfd.DefaultExt = file_ext;
                sfd.Title = title;
                if (sfd.ShowDialog() != DialogResult.OK) return;
                model.ModelToFile(sfd.FileName);
            }
        }

        
        /// <summary>
        /// FileMode.Create empties an existing file as soon as it opens, before serialization
        /// starts.
        /// </summary>
        public static void ModelToFile<T>(this T model, string filename)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                XmlSerializer formatter = new XmlSerializer(typeof(T));
                formatter.Serialize(fileStream, model);

                fileStream.Flush();
                fileStream.Close();
            }
        }

        /// <summary>
        /// ToArray copies the whole buffer, whatever the stream's position.
        /// </summary>
        public static byte[] ModelToBytes<T>(this T model) 
        {            
            return model.ModelToStream().ToArray();
        }
        
        /// <summary>
        /// Position is reset to 0 so the caller can read the XML from the start; the caller owns
        /// and disposes the returned stream.
        /// </summary>
        public static MemoryStream ModelToStream<T>(this T model)
        {
            MemoryStream ms = new MemoryStream();
 
            XmlSerializer formatter = new XmlSerializer(typeof(T));
            formatter.Serialize(ms, model);
            ms.Flush();
            ms.Position = 0;
            return ms;
        }
        
    }
}
