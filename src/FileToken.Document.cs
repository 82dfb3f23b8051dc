/*
 * Copies a KeePass group tree into the library's folder model by reading properties and calling
 * methods by name through reflection. ConvertGroup recurses depth-first. Each subgroup's folder is
 * added to its parent before that subgroup's own content is converted, and the group's entries
 * follow as credentials. The method reads the database and knownFieldNames fields and writes
 * targetFolder, so the first two must be set before the first call.
 */
using System;
using System.Collections;
using RoyalDocumentLibrary;

namespace CytaTro.KeePass
{
    internal sealed partial class FileToken
    {
        /// <summary>
        /// Converts the subgroups and entries of a group into folders and credentials under
        /// folder, leaving out the recycle bin and what lies in it. The folder of the group the
        /// database last had selected becomes targetFolder.
        /// </summary>
        private void ConvertGroup(object group, RoyalFolder folder)
        {
            // These are declared outside the try so the catch can report the folder and credential
            // that were being built. They stay null if the failure comes before the first one.
            RoyalFolder child = default(RoyalFolder);
            RoyalCredential credential = default(RoyalCredential);
            try
            {
                // This value is read once per call and compared with each subgroup's Uuid through
                // Equals. A null here throws NullReferenceException at the first subgroup that is
                // not skipped.
                object lastSelectedGroup = ReflectionUtils.GetPropertyValueOfObject<object>(database, "LastSelectedGroup");
                foreach (object subgroup in ReflectionUtils.GetPropertyValueOfObject<IEnumerable>(group, "Groups"))
                {
                    // A skipped subgroup is not recursed into, so nothing under the bin reaches
                    // the document.
                    if (IsRecycleBin(database, subgroup) || IsInRecycleBin(subgroup))
                    {
                        continue;
                    }

                    child = new RoyalFolder();
                    child.Name = ReflectionUtils.GetPropertyValueOfObject<string>(subgroup, "Name");
                    child.Description = ReflectionUtils.GetPropertyValueOfObject<string>(subgroup, "Notes");
                    // Convert.ToInt32 accepts the boxed IconId whether it is an enum value or a
                    // plain integer.
                    child.Icon = GetIconImage(Convert.ToInt32(ReflectionUtils.GetPropertyValueOfObject<object>(subgroup, "IconId")));
                    // The folder is attached before recursing, so a failure deeper down leaves the
                    // folders already added in the tree.
                    folder.Folders.Add(child);
                    // Only subgroups are compared, so the group first passed in never becomes
                    // targetFolder. A later match would overwrite an earlier one.
                    if (lastSelectedGroup.Equals(ReflectionUtils.GetPropertyValueOfObject<object>(subgroup, "Uuid")))
                    {
                        targetFolder = child;
                    }

                    ConvertGroup(subgroup, child);
                }

                foreach (object entry in ReflectionUtils.GetPropertyValueOfObject<IEnumerable>(group, "Entries"))
                {
                    object strings = ReflectionUtils.GetPropertyValueOfObject<object>(entry, "Strings");
                    credential = new RoyalCredential();
                    // The five standard fields are read through ReadSafe on the entry's string
                    // collection.
                    credential.Name = ReflectionUtils.CallMethod<string>(strings, "ReadSafe", new object[] { "Title" });
                    credential.UserName = ReflectionUtils.CallMethod<string>(strings, "ReadSafe", new object[] { "UserName" });
                    credential.Password = ReflectionUtils.CallMethod<string>(strings, "ReadSafe", new object[] { "Password" });
                    credential.URL = ReflectionUtils.CallMethod<string>(strings, "ReadSafe", new object[] { "URL" });
                    credential.Description = ReflectionUtils.CallMethod<string>(strings, "ReadSafe", new object[] { "Notes" });
                    credential.Icon = GetIconImage(Convert.ToInt32(ReflectionUtils.GetPropertyValueOfObject<object>(entry, "IconId")));
                    // Each string field that is not one of the known ones becomes a custom field.
                    foreach (object field in (IEnumerable)strings)
                    {
                        string name = ReflectionUtils.GetPropertyValueOfObject<string>(field, "Key");
                        // Values are set through the indexer, so a repeated key overwrites the
                        // earlier value instead of throwing.
                        if (!knownFieldNames.Contains(name))
                        {
                            credential.CustomFields[name] = ReflectionUtils.CallMethod<string>(ReflectionUtils.GetPropertyValueOfObject<object>(field, "Value"), "ReadString", new object[0]);
                        }
                    }

                    folder.Credentials.Add(credential);
                }
            }
            catch (Exception ex)
            {
                // Each level of the recursion reports and rethrows, so a failure two levels below
                // the first call is reported three times on its way up.
                AddinEditor.ReportException(ex, this, group, folder, child, credential);
                throw;
            }
        }
    }
}
