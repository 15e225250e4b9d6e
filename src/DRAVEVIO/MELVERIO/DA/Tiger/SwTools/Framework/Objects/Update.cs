/*
 * Describes an update package (images, a port, optional flags and files to transfer), loaded from
 * a line-based text format and saved back as text or XML. The path-taking constructor parses the
 * text file line by line into the properties, and while adding FILE entries it sets UpdateFlash or
 * UpdateCPUEeprom when a remote file name matches. Save chooses the text or XML writer from the
 * file extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class Update
    {
        public Update()
        {
        }

        public Update(string filepath)
        {
            ParseDataFromTxtFile(filepath);
        }

        /******************** Methods - Parsing ********************/
        #region "Methods - Parsing"
        private void ParseDataFromTxtFile(string filepath)
        {
            // Read at once, so a line that throws below leaves no file open.
            StringReader readTextFile = new StringReader(File.ReadAllText(filepath));
            string line = string.Empty;

            while ((line = readTextFile.ReadLine()) != null)
            {
                string token = string.Empty;
                string value = string.Empty;

                // A line starting with END is accepted whatever follows it, and parsing continues
                // with any lines after it.
                if (line.StartsWith("END"))
                {
                    token = "END";
                }
                else if (line.Contains("="))
                {
                    // Exactly one '=' is allowed, so values cannot contain '='. Tokens are
                    // compared case-sensitively and untrimmed, so "PORT =x" becomes an invalid
                    // token. Lines with no '=' that don't start with END, blank lines included,
                    // are rejected.
                    string[] lineParts = line.Split('=');
                    if (lineParts.Length != 2)
                    {
                        throw new Exception(string.Format("Line {0} containts {1} pieces while expecting {2}", line, lineParts.Length.ToString(), "2"));
                    }
                    token = lineParts[0];
                    value = lineParts[1];
                }
                else
                {
                    throw new Exception(string.Format("Line {0} does not contain separator character {1}", line, "="));
                }
                    
                if (token == "UPDATE")
                {
                    //UPDATE=image1|image2|imageN
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Each UPDATE line replaces the image list with a new one; an empty value
                        // leaves Images as it was, null if no earlier line set it.
                        string[] imageParts = value.Split('|');
                        this.Images = new List<UpdateImage>();
                        foreach (string imageName in imageParts)
                        {
                            this.Images.Add(new UpdateImage(imageName));
                        }
                    }
                }
                else if (token == "PORT")
                {
                    //PORT=Serial1
                    this.Port = new UpdatePort(value);
                }
                else if (token == "FLAGS")
                {
                    //FLAGS=OffsetDuringRcs
                    this.Flags = new UpdateFlags(value);
                }
                else if (token == "FILE")
                {
                    //FILE=30000000123.bit->/flash/flash.txt
                    if(this.Files == null)
                    {
                           // Created on the first FILE line so that later FILE lines accumulate in
                           // one list.
                           this.Files = new List<UpdateFile>();
                    }
                    UpdateFile updateFile = new UpdateFile(value);
                    this.Files.Add(updateFile);

                    string fileName = Path.GetFileName(updateFile.RemoteFilePath);
                    // The check ignores case and looks only at the file-name part of the remote
                    // path, so "/flash/FLASH.TXT" sets UpdateFlash; this parse only ever sets the
                    // two flags to true.
                    if (fileName.ToLower() == "flash.txt")
                    {
                        UpdateFlash = true;
                    }
                    if (fileName.ToLower() == "eeprom7.txt")
                    {
                        UpdateCPUEeprom = true;
                    }
                }
                else if (token == "END")
                {
                }
                else
                {
                    throw new Exception(string.Format("Update file {0} contains invalid line {1}", filepath, line));
                }
            }

			readTextFile.Close();
        }
        #endregion

        /******************* Methods - Save ***********************/
        #region "Methods - Save"
        private void SaveToTxtFile(string filepath)
        {
            // Lines go out in the order UPDATE, the port's text, the flags' text if any, each
            // file's text, then END.
            StringBuilder lines = new StringBuilder();

            // Write images string
            string imagesString = "UPDATE=";
            if (this.Images != null)
            {
                foreach (UpdateImage image in this.Images)
                {
                    imagesString += string.Format("{0}|", image.ImageName);
                }
            }
            // Remove last "|" 
            if (imagesString.EndsWith("|"))
            {
                // Two images a and b produce "UPDATE=a|b"; with no images the line stays
                // "UPDATE=", which the parser reads back as leaving Images null.
                imagesString = imagesString.Substring(0, imagesString.Length - 1);
            }
            lines.AppendLine(imagesString);

            // Add port
            lines.AppendLine(this.Port.ToString());

            // Add flags, if any
            if (this.Flags != null)
            {
                lines.AppendLine(this.Flags.ToString());
            }

            // Add files
            if (this.Files != null)
            {
                foreach (UpdateFile updateFile in this.Files)
                {
                    lines.AppendLine(updateFile.ToString());
                }
            }

            // Add END
            lines.AppendLine("END");

            // StreamWriter creates or overwrites the file; all text is built first, so nothing is
            // written if one of the ToString calls throws.
            using (StreamWriter writer = new StreamWriter(filepath))
            {
                writer.Write(lines.ToString());
            }
        }

        private void SaveToXmlFile(string filepath)
        {
            // XmlSerializer writes every public read/write property, UpdateFlash and
            // UpdateCPUEeprom included, with Images and Files as lists of Image and File elements.
            XmlSerializer serializer = new XmlSerializer(typeof(Update));
            StreamWriter writer = new StreamWriter(filepath);
            serializer.Serialize(writer, this);
            writer.Close();
        }

        public void Save(string filepath)
        {
            // Path.GetExtension keeps the dot and the match is case-sensitive, so "pkg.txt" goes
            // to the text writer while "pkg.TXT" or a path with no extension throws.
            string extension = Path.GetExtension(filepath);

            switch (extension)
            {
                case ".txt":
                    {
                        SaveToTxtFile(filepath);
                        break;
                    }
                case ".xml":
                    {
                        SaveToXmlFile(filepath);
                        break;
                    }
                default:
                    {
                        throw new Exception(string.Format("Save does not support {0} extension.", extension));
                    }
            }
        }
        #endregion

        /******************** Properties ********************/
        #region "Properties"
        [XmlArray]
        [XmlArrayItem(ElementName = "Image")]
        public List<UpdateImage> Images
        {
            get;
            set;
        }

        public UpdatePort Port
        {
            get;
            set;
        }

        public UpdateFlags Flags
        {
            get;
            set;
        }

        [XmlArray]
        [XmlArrayItem(ElementName = "File")]
        public List<UpdateFile> Files
        {
            get;
            set;
        }

        public bool UpdateFlash
        {
            get;
            set;
        }

        public bool UpdateCPUEeprom
        {
            get;
            set;
        }
        #endregion
    }
}
