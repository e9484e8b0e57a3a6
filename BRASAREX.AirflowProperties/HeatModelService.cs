/*
 * Keeps the project's heat models keyed by id and stores the catalog as XML. When a rib is removed
 * from the scene, it deletes the heat-source schedules that target that rib. The constructor
 * subscribes to the scene's VisualObjectRemoved event. Each instance, including the static Default
 * one created when the type is first used, therefore reacts to removals for as long as it lives.
 * Removing a model also clears PreviousModelId on the models that pointed to it, and ReadXml
 * replaces all held models with those read.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Сервис для работы с информацией о моделях нагрева. Содержит параметры расчета для всех моделей.
    /// </summary>
    public class HeatModelService : DataDocumentService
    {
        /// <summary>
        /// Тэг модели.
        /// </summary>
        public const string XmlTag = "heatModelCatalog";

        /// <summary>
        /// Тэг, в котором сохраняются все модели.
        /// </summary>
        public const string HeatModelsTag = "heatModels";

        /// <summary>
        /// Keyed by HeatModel.Id; for a given id, AddHeatModel keeps the first model added.
        /// </summary>
        private readonly Dictionary<Guid, HeatModel> _models = new Dictionary<Guid, HeatModel>();

        public override string DocumentName => "HeatModelService.DataDocument";

        /// <summary>
        /// Признак использования сжатия информации при сохранении.
        /// </summary>
        protected override bool UseCompression => false;

        /// <summary>
        /// Список моделей нагрева выработок проекта.
        /// </summary>
        public IEnumerable<HeatModel> HeatModels
        {
            get
            {
                // Returns the dictionary's live value collection, so later adds and removals show
                // through it. Changing the service while enumerating this collection would throw.
                return this._models.Values;
            }
        }

        public HeatModelService()
        {
            // IoC.Scene must be available when the service is constructed; for Default, that is
            // when the class is first touched.
            IoC.Scene.VisualObjectRemoved += (o, e) =>
            {
                foreach(object targetObj in e.TargetObjects)
                {
                    // Only removed ribs whose template has the schedule property can carry
                    // heat-source schedules; any other object is skipped.
                    IRibItem targetRib = targetObj as IRibItem;

                    if (targetRib == null || targetRib.Template == null)
                    {
                        // This skips only the current object, so later objects in the same
                        // removal event are still checked.
                        continue;
                    }

                    if (!targetRib.Template.HasPropertyEnabled(HeatSourceSchedule.HasScheduleProperty))
                    {
                        continue;
                    }

                    // Every model is searched, since one rib may be the target of schedules in
                    // several models.
                    foreach (HeatModel heatModel in this._models.Values)
                    {
                        // A copy is iterated so that RemoveSourceSchedule can change the model's
                        // schedules during the loop.
                        foreach (var schedule in heatModel.SourceSchedules.ToList())
                        {
                            if (schedule.TargetObjectId == targetRib.Id)
                            {
                                heatModel.RemoveSourceSchedule(schedule);
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Добавляет модель в сервис.
        /// </summary>
        /// <param name="heatModel">Модель нагрева.</param>
        public void AddHeatModel(HeatModel heatModel)
        {
            if (heatModel == null)
            {
                throw new ArgumentNullException("heatModel");
            }

            // A model whose id is already held is ignored rather than replacing the stored one.
            if (!this._models.ContainsKey(heatModel.Id))
            {
                this._models.Add(heatModel.Id, heatModel);
            }
        }

        /// <summary>
        /// Удаляет модель нагрева.
        /// </summary>
        /// <param name="heatModelId">ID модели нагрева.</param>
        public void RemoveHeatModel(Guid heatModelId)
        {
            if (this._models.ContainsKey(heatModelId))
            {
                this._models.Remove(heatModelId);
            }

            // This runs even when the id was not held, so PreviousModelId links to that id are
            // cleared in either case.
            foreach(var heatModel in this._models.Values)
            {
                if (heatModel.PreviousModelId == heatModelId)
                {
                    heatModel.PreviousModelId = null;
                }
            }
        }

        public override void ClearAll()
        {
            // Only the models are cleared; the scene subscription made in the constructor stays.
            this._models.Clear();
        }

        public string GetModelName(HeatModelTypes type)
        {
            string modelName;
            switch (type)
            {
                case HeatModelTypes.Fire:
                    modelName = IoC.LanguageIsEnglish ? "Fire {0}" : "Пожар {0}";
                    break;
                case HeatModelTypes.GasEmission:
                    modelName = IoC.LanguageIsEnglish ? "Gas emission {0}" : "Газовыделение {0}";
                    break;
                default:
                    modelName = IoC.LanguageIsEnglish ? "Model {0}" : "Модель {0}";
                    break;
            }

            // The number is the current model count plus one. Example: with two models held, Fire
            // in English gives "Fire 3".
            return string.Format(modelName, HeatModels.Count() + 1);
        }

        #region Xml

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Clearing first makes the read replace the held models rather than merge with them.
            this.ClearAll();

            // The catalog element's attributes are not read. Only a heatModels child is looked at;
            // if the first child is anything else, no models are read.
            reader.ReadXmlTag(null, () =>
            {
                if (reader.LocalName == HeatModelsTag)
                {
                    reader.ReadXmlTag(null, () =>
                    {
                        // Reads consecutive heatModel elements through AddHeatModel, so a repeated
                        // id keeps the first one read.
                        while(reader.LocalName == "heatModel")
                        {
                            HeatModel heatModel = new HeatModel();
                            heatModel.ReadXml(reader);
                            this.AddHeatModel(heatModel);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteXmlTag(XmlTag, () =>
            {
                // The heatModels wrapper is written only when there are models; ReadXml treats its
                // absence as an empty catalog.
                if (this._models.Count > 0)
                {
                    writer.WriteXmlTag(HeatModelsTag, () =>
                    {
                        foreach (HeatModel heatModel in this._models.Values)
                        {
                            heatModel.WriteXml(writer);
                        }
                    });
                }
            });
        }

        #endregion Xml

        /// <summary>
        /// Обеспечивает доступ к сервису из любого класса.
        /// </summary>
        public static HeatModelService Default = new HeatModelService();
    }
}
