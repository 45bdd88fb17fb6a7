/*
 * Validates and saves the general project editor. In New mode it checks the entered info nodes,
 * turns them into database rows, reads pack records from the selected templates and writes
 * everything into a new project database file in one transaction. In Edit mode it validates the
 * nodes and then updates the info store, after asking whether to archive. HandleEditResult is the
 * entry point: CheckParams gates both modes, and GetTemplates feeds CreateProject. A wait overlay
 * is shown before the work and hidden in a finally block, and any failure is logged and shown in a
 * message box, with false returned.
 */
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Entities.Project;
using AutoMapper;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Bussiness.Message;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Core.Log;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns false at the first rule that fails, after showing its warning. A PROJNAME node
        /// must exist and its name, once trimmed, must be non-empty and no longer than 80
        /// characters. Every node whose id starts with COM or MODEL must have a non-blank name. For
        /// example, a name of 81 characters after trimming is rejected, while one of 80 passes.
        /// </summary>
        private bool CheckParams()
        {
            var nameInfoModel = InfoStoreModels.FirstOrDefault(ied => ied.NodeId.Equals("PROJNAME"));
            if (nameInfoModel != null)
            {
                if (string.IsNullOrEmpty(nameInfoModel.NodeName.Trim()))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20012));
                    return false;
                }
                if (nameInfoModel.NodeName.Trim().Length > 80)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20036));
                    return false;
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20066));
                return false;
            }
            // Company nodes are picked by the COM prefix. If InfoStoreModels is null, the empty
            // list makes the loop do nothing.
            var infoList = InfoStoreModels?.Where(ied => ied.NodeId.StartsWith("COM"))?.ToList() ?? new List<InfoStoreModel>();
            foreach (var ied in infoList)
            {
                if (string.IsNullOrEmpty(ied.NodeName.Trim()))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20092));
                    return false;
                }
            }
            var modelList = InfoStoreModels?.Where(ied => ied.NodeId.StartsWith("MODEL"))?.ToList() ?? new List<InfoStoreModel>();
            foreach (var ied in modelList)
            {
                if (string.IsNullOrEmpty(ied.NodeName.Trim()))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20116));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true on success, and also for None and View modes, which do nothing. Returns
        /// false when validation fails, when the project file cannot be created, or when an
        /// exception is caught. An unknown mode throws ArgumentOutOfRangeException, which the catch
        /// block below turns into a second ArgumentOutOfRangeException.
        /// </summary>
        public bool HandleEditResult()
        {
            try
            {
                switch (CurEditMode)
                {
                    case GeneralEditMode.New:
                        //创建项目
                        if (!CheckParams())
                            return false;

                        // The wait overlay and its hiding in the finally block share one token, so
                        // whichever path leaves the try, the overlay raised here is the one
                        // cleared.
                        Messenger.Default.Send(new WaitViewMessage
                        {
                            Message = LanguageInfo.GetText(LanguageId.S20142),
                            Visible = true
                        }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);
                        try
                        {
                            var dbProjectInfoStores = new List<DbProjectInfoStore>();
                            var dbCompaniesList = new List<DbProjectCompanies>();
                            var dbCompanyItemsList = new List<DbProjectComanyItem>();

                            // Fills the three empty lists passed by ref from a DeepCopy of the
                            // bound info nodes, so the rows written to the database come from that
                            // copy.
                            ConvertModelToDbObject(DeepCopy(InfoStoreModels), ref dbProjectInfoStores, ref dbCompaniesList, ref dbCompanyItemsList);

                            var projectTrees = AutoMapper.Mapper.Map<List<DbProjectProjectTree>>(_projects);
                            var packs = GetTemplates(SelectedTemplate);

                            var pName = dbProjectInfoStores.FirstOrDefault(ied => ied.NodeId.Equals("PROJNAME"))?.NodeName;
                            // The project name is made file-name safe and then cut to 80
                            // characters, so a 95-character name keeps only its first 80.
                            var validN = FileHelper.FixInvalidFileName(pName);
                            validN = validN.Substring(0, (validN.Length > 80) ? 80 : validN.Length);

                            // For a cleaned name N, this combines "{ProjectFolder}/N" with
                            // "N/{ProjectFile}". The project file therefore sits in a folder named
                            // N under the project folder, itself inside another folder named N.
                            var os = Path.Combine(string.Format("{0}/{1}", Entity.Constant.Variable.ProjectFolder, validN), string.Format("{0}/{1}", validN, Constant.Kernel.ProjectFile));
                            var result = CreateProject(pName, dbCompaniesList, dbCompanyItemsList, dbProjectInfoStores, projectTrees, packs, SelectedTemplate, os);
                            // CreateProject returns 1 on success and -1 when the project file
                            // could not be created; failures inside its transaction arrive here as
                            // exceptions instead.
                            if (result == 1)
                            {
                                // Only after a successful creation is each selected template
                                // marked as created and ProjectFile set to the new path.
                                SelectedTemplate.ForEach(x => x.IsCreated());
                                ProjectFile = os;
                                return true;
                            }
                            else if (result == -1)
                            {
                                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, string.Format(LanguageInfo.GetText(LanguageId.S20160), os));
                                return false;
                            }
                        }
                        finally
                        {
                            Messenger.Default.Send(new WaitViewMessage
                            {
                                Message = string.Empty,
                                Visible = false
                            }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);

                        }
                        break;
                    case GeneralEditMode.Edit:
                        if (!CheckParams())
                            return false;
                        Messenger.Default.Send(new WaitViewMessage
                        {
                            Message = LanguageInfo.GetText(LanguageId.S20192),
                            Visible = true
                        }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);
                        try
                        {
                            // The user's answer decides whether UpdateInfoStore also archives the
                            // project. It also decides which success text is shown.
                            var isArchivesProject = PmShowBox.ShowChooseMessageBox(LanguageInfo.GetText(LanguageId.S20214),
                                MessageBoxDefaultButtonType.DefaultButtonIsNo, LanguageInfo.GetText(LanguageId.S20242), LanguageInfo.GetText(LanguageId.S20248));

                            // A result of 1 counts as success; anything else shows the same
                            // warning as an exception in Edit mode. Either way the method goes on
                            // to return true.
                            if (UpdateInfoStore(isArchivesProject) == 1)
                                PmShowBox.ShowConfirmBox(MessageBoxType.Information, isArchivesProject ? LanguageInfo.GetText(LanguageId.S20276) : LanguageInfo.GetText(LanguageId.S20254));
                            else
                                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20304));
                        }
                        finally
                        {
                            Messenger.Default.Send(new WaitViewMessage
                            {
                                Message = string.Empty,
                                Visible = false
                            }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);
                        }
                        break;
                    case GeneralEditMode.None:
                    case GeneralEditMode.View:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                // The warning shown depends on the mode. New and Edit have their own texts, while
                // None and View only log. Every handled mode logs the exception as fatal and
                // returns false.
                switch (CurEditMode)
                {
                    case GeneralEditMode.New:
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20326));
                        PmLogFactory.Instance.Fatal(ex.Message, ex);
                        return false;
                    case GeneralEditMode.Edit:
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageInfo.GetText(LanguageId.S20304));
                        PmLogFactory.Instance.Fatal(ex.Message, ex);
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException();
                    case GeneralEditMode.None:
                    case GeneralEditMode.View:
                        PmLogFactory.Instance.Fatal(ex.Message, ex);
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one pack record for each template file that exists and opens to a non-empty
        /// handle; other templates are skipped without a message. Each opened handle is closed in a
        /// finally block, even when reading the pack info throws.
        /// </summary>
        private List<DbProjectTemplatePacks> GetTemplates(List<AuthoritativePackModel> templates)
        {
            var dbTemplatePackses = new List<DbProjectTemplatePacks>();
            var templateOperation = new TemplateOperation();
            foreach (var template in templates)
            {
                if (File.Exists(template.File))
                {
                    // Splits the template's folder path into segments. They are used below to name
                    // the area and spec from the folder layout.
                    var ts = Path.GetDirectoryName(template.File)?.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                    var dbO = templateOperation.OpenTemplate(template.File);
                    if (dbO != string.Empty)
                    {
                        try
                        {
                            var dbInfo = templateOperation.GetTemplatePackInfo(dbO);

                            var areaCode = dbInfo.AreaId;
                            var specCode = dbInfo.SpecId;

                            DbProjectTemplatePacks packs;
                            {
                                var dbTemplatePacks = new DbProjectTemplatePacks();
                                dbTemplatePacks.PackGuid = dbInfo.PackGuid;
                                // With more than three folder segments, the area and spec names
                                // come from the third- and second-to-last folders. For
                                // "a/b/Area/Spec/Pack/x.db", the segments are
                                // [a,b,Area,Spec,Pack], giving Area and Spec. With fewer segments,
                                // the names are looked up in the system database by the codes
                                // stored in the template.
                                dbTemplatePacks.AreaName = ts?.Length > 3 ? ts[ts.Length - 3] : SystemDbContextFactory.Instance.AreaMge.Get(ied => ied.AreaCode == areaCode).FirstOrDefault()?.AreaName;
                                dbTemplatePacks.SpecName = ts?.Length > 3 ? ts[ts.Length - 2] : SystemDbContextFactory.Instance.SpecMge.Get(ied => ied.SpecCode == specCode).FirstOrDefault()?.SpecName;
                                dbTemplatePacks.SoftId = dbInfo.SoftId;
                                dbTemplatePacks.PackName = Path.GetFileNameWithoutExtension(template.File);
                                // Each record gets a fresh Id, separate from PackGuid, which is
                                // copied from the template.
                                dbTemplatePacks.Id = Guid.NewGuid().ToString();
                                packs = dbTemplatePacks;
                            }
                            dbTemplatePackses.Add(packs);
                        }
                        finally
                        {
                            templateOperation.CloseTemplate(dbO);
                        }
                    }
                }
            }
            return dbTemplatePackses;
        }

        /// <summary>
        /// Returns -1 when templatePackses is null or the project file cannot be created, and 1
        /// after a committed transaction. When any insert fails, the transaction is rolled back,
        /// the project file is deleted and the exception is rethrown.
        /// </summary>
        private int CreateProject(string projectName, List<DbProjectCompanies> companies, List<DbProjectComanyItem> comanyItems,
            List<DbProjectInfoStore> infoStores, List<DbProjectProjectTree> projects,
            List<DbProjectTemplatePacks> templatePackses, List<AuthoritativePackModel> templates,
            string projectFile)
        {
            if (templatePackses != null)
            {
                var buildingStructs = new List<DbProjectBuildingStruct>();
                string buildId = null;
                foreach (var dbTemplatePackse in templatePackses)
                {
                    // Every pack is flagged as default. Because each pass overwrites them, buildId
                    // and buildingStructs end up holding the last pack's GUID and building
                    // structures.
                    dbTemplatePackse.IsDefault = true;
                    buildId = dbTemplatePackse.PackGuid;

                    var pack = new PackFileModel()
                    {
                        Name = dbTemplatePackse.PackName,
                        File = Functions.GetTemplateDbFilePath(dbTemplatePackse.PackName),
                        ImageSource = null,
                        TemplateId = dbTemplatePackse.PackGuid
                    };
                    var operation = new TemplateOperation();
                    var dbO = operation.OpenTemplate(pack.File);
                    try
                    {
                        buildingStructs = operation.GetDbProjectBuildingStructByTemplate(dbO);
                    }
                    finally
                    {
                        operation.CloseTemplate(dbO);
                    }
                }
                // Project nodes are built from the project tree and the GUID of the last pack.
                var nodes = CreateProjectNodes(projects, buildId);

                // Only when the empty project file has been created with result 1 is the database
                // opened and filled; otherwise -1 is returned.
                if (ProjectOperation.CreateProject(projectFile) == 1)
                {
                    // The exception is kept outside the using block so that the context is
                    // disposed before the file is deleted and the error is rethrown.
                    Exception exception = null;
                    var dealTransaction = true;
                    using (ProjectDbContext projectDbContext = new ProjectDbContext(projectFile))
                    {
                        projectDbContext.Open();
                        projectDbContext.BeginTransation();
                        try
                        {
                            // All tables are filled inside one transaction, so a failure part way
                            // leaves none of the rows committed.
                            projectDbContext.InfoStoreMge.AddRange(infoStores.ToArray());
                            projectDbContext.CompaniesMge.AddRange(companies.ToArray());
                            projectDbContext.CompanyItemMge.AddRange(comanyItems.ToArray());
                            projectDbContext.ProjectTreeMge.AddRange(projects.ToArray());
                            projectDbContext.TemplatePacksMge.AddRange(templatePackses.ToArray());
                            projectDbContext.NodesMge.AddRange(nodes.ToArray());
                            projectDbContext.BuildingStructMge.AddRange(buildingStructs.ToArray());

                            var pack = new DbProjectPackInfo()
                            {
                                Id = Guid.NewGuid().ToString(),
                                PackName = projectName,
                                PackVersion = 0,
                                SoftId = templates[0].SoftId,
                                AreaId = templates[0].AreaId,
                                SpecId = templates[0].SpecId,
                            };
                            // The pack info uses the same value for PackGuid as for its own Id.
                            pack.PackGuid = pack.Id;
                            projectDbContext.PackInfoMge.Add(pack);

                            projectDbContext.Commit();
                            return 1;
                        }
                        catch (Exception ex)
                        {
                            projectDbContext.RollBack();
                            dealTransaction = false;
                            exception = ex;
                        }
                    }
                    // This is reached only after a rollback, because success returns from inside
                    // the using block.
                    if (!dealTransaction)
                    {
                        ProjectOper.DeleteProject(projectFile);
                        throw exception;
                    }
                }
            }
            return -1;
        }
    }
}
