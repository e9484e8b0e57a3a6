using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Базовый абстрактный класс для всех провайдеров данных в системе PLS.
    /// Предоставляет общую функциональность для работы с документами, сценами, проверками
    /// и расширениями схем. Каждый проект должен создавать свой класс, наследующийся от этого.
    /// Основные функции: управление документами (CRUD операции), импорт/экспорт документов,
    /// загрузка/сохранение сцен, триггеры событий, сравнение схем и управление позициями.
    /// </summary>
    /// <remarks>
    /// Провайдер данных - это ключевой компонент системы, отвечающий за:
    /// - Управление документами (добавление, удаление, чтение, обновление)
    /// - Работу со сценами (загрузка и сохранение состояния)
    /// - Систему триггеров событий для расширения функциональности
    /// - Сравнение схем и определение различий
    /// - Управление позициями и их отображением
    /// Каждый провайдер может поддерживать разные расширения схем и форматы данных.
    /// </remarks>
    public abstract class DataProviderBase : IDataProvider
    {
        /// <summary>
        /// Абстрактное свойство, определяющее имя схемы данных для текущего провайдера.
        /// Каждый конкретный провайдер должен переопределить это свойство, указав
        /// уникальное имя своей схемы данных.
        /// </summary>
        public abstract string SchemaName { get; }
        
        /// <summary>
        /// Проверяет, поддерживает ли провайдер экспорт документов.
        /// По умолчанию возвращает false, конкретные провайдеры должны переопределить
        /// это свойство в зависимости от своих возможностей.
        /// </summary>
        public virtual bool CanExportDocuments { get { return false; } }

        /// <summary>
        /// Проверяет, поддерживает ли провайдер импорт документов.
        /// По умолчанию возвращает false, конкретные провайдеры должны переопределить
        /// это свойство в зависимости от своих возможностей.
        /// </summary>
        public virtual bool CanImportDocuments { get { return false; } }
        
        /// <summary>
        /// Проверяет, поддерживает ли провайдер сохранение сцен.
        /// По умолчанию возвращает false, конкретные провайдеры должны переопределить
        /// это свойство в зависимости от своих возможностей.
        /// </summary>
        public virtual bool CanSaveScene { get { return false; } }
        
        /// <summary>
        /// Проверяет, является ли данный провайдер провайдером по умолчанию.
        /// По умолчанию возвращает false, переопределяется в провайдере,
        /// который должен быть установлен как основной.
        /// </summary>
        public virtual bool IsDefault { get { return false; } }

        /// <summary>
        /// Добавляет ожидающие правила проверки в провайдер.
        /// По умолчанию не выполняет никаких действий, конкретные провайдеры могут
        /// переопределить этот метод для добавления пользовательской логики.
        /// </summary>
        /// <param name="rules">Массив правил проверки для добавления</param>
        /// <returns>Нет возвращаемого значения</returns>
        public virtual void AddPendingCheckupRules(ICheckupRule[] rules)
        {
        }

        /// <summary>
        /// Удаляет документ по его идентификатору и запускает триггеры удаления.
        /// Метод выполняет проверку существования документа перед удалением и
        /// уведомляет все зарегистрированные обработчики об удалении документа.
        /// </summary>
        /// <param name="id">Идентификатор документа для удаления, не может быть null</param>
        /// <returns>Нет возвращаемого значения</returns>
        /// <exception cref="ArgumentNullException">Выбрасывается, если id равен null</exception>
        public void DeleteDocument(string id)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));

            // The document is looked up before DeleteDocumentInt runs, because afterwards it may
            // no longer be listed, and the deletion handlers need the Document object itself. Ids
            // are compared ordinally, and with duplicates only the first match is used.
            var toDelete = Documents().FirstOrDefault(d => d.Id == id);
            if (toDelete == null)
            {
                // An unknown id is ignored silently: nothing is deleted and no handler runs. With
                // the base Documents, which always yields nothing, every call ends here.
                return;
            }

            // Handlers are notified only after DeleteDocumentInt returns; if it throws, none of
            // them runs.
            DeleteDocumentInt(id);

            // запустим триггер
            TriggerDocumentDeleteHandlers(toDelete);
        }


        /// <summary>
        /// Внутренний метод для фактического удаления документа из хранилища данных.
        /// По умолчанию не выполняет никаких действий, конкретные провайдеры 
        /// должны реализовать логику удаления документа в своих данных.
        /// </summary>
        /// <param name="id">Идентификатор документа для удаления</param>
        /// <returns>Нет возвращаемого значения</returns>
        protected virtual void DeleteDocumentInt(string id)
        {
        }

        /// <summary>
        /// Получает перечисление всех доступных документов в провайдере данных.
        /// По умолчанию возвращает пустой список, конкретные провайдеры должны
        /// переопределить этот метод для возврата своих документов.
        /// </summary>
        /// <returns>Перечисление всех документов в провайдере</returns>
        public virtual IEnumerable<Document> Documents()
        {
            // yield break makes this an empty sequence rather than null, so the base
            // DeleteDocument finds nothing and returns without deleting.
            yield break;
        }

        /// <summary>
        /// Получает перечисление всех ожидающих правил проверки.
        /// По умолчанию возвращает пустой список, конкретные провайдеры могут
        /// переопределить этот метод для возврата своих правил проверки.
        /// </summary>
        /// <returns>Перечисление всех ожидающих правил проверки</returns>
        public virtual IEnumerable<ICheckupRule> GetPendingCheckupRules()
        {
            return Enumerable.Empty<ICheckupRule>();
        }


        /// <summary>
        /// Экспортирует документ во внешнюю систему хранения.
        /// По умолчанию возвращает null, конкретные провайдеры должны переопределить
        /// этот метод для реализации логики экспорта своих документов.
        /// </summary>
        /// <param name="id">Идентификатор документа для экспорта</param>
        /// <param name="saveFileName">Флаг сохранения имени файла</param>
        /// <returns>Путь к экспортированному файлу или null, если экспорт не поддерживается</returns>
        public virtual string ExportDocument(string id, bool saveFileName = true)
        {
            // A null result means the base provider exports nothing; it does not consult
            // CanExportDocuments.
            return null;
        }

        /// <summary>
        /// Импортирует документ из внешней системы хранения с запуском триггеров импорта.
        /// Метод сначала вызывает внутренний импорт документа, а затем, если успешно,
        /// запускает все зарегистрированные обработчики импорта через систему IoC.
        /// </summary>
        /// <param name="externalFileName">Путь к внешнему файлу для импорта</param>
        /// <param name="docType">Тип документа (по умолчанию AttachedDocument)</param>
        /// <param name="id">Идентификатор документа (если null, создается новый)</param>
        /// <returns>Идентификатор импортированного документа или null, если импорт не удался или не поддерживается</returns>
        public string ImportDocument(string externalFileName, Document.DocumentTypes docType = Document.DocumentTypes.AttachedDocument, string id = null)
        {
            // ImportDocument is not virtual, so derived providers change behaviour through
            // ImportDocumentInt and the handler notification always follows a successful import. A
            // null id from it means failure or no support, and then no handler runs.
            var res = ImportDocumentInt(externalFileName, docType, id);

            if (res != null)
            {
                // запуск триггера
                TriggerImportHandlers(externalFileName, docType, res);
                return res;
            }

            return null;
        }


        /// <summary>
        /// Внутренний метод для фактического импорта документа из внешней системы.
        /// По умолчанию возвращает null, конкретные провайдеры должны реализовать
        /// логику импорта документов в своих данных.
        /// </summary>
        /// <param name="externalFileName">Путь к внешнему файлу для импорта</param>
        /// <param name="docType">Тип документа для импорта</param>
        /// <param name="id">Идентификатор документа (может быть null для нового документа)</param>
        /// <returns>Идентификатор импортированного документа или null, если импорт не удался или не поддерживается</returns>
        protected virtual string ImportDocumentInt(string externalFileName, Document.DocumentTypes docType = Document.DocumentTypes.AttachedDocument, string id = null)
        {
            return null;
        }

        /// <summary>
        /// Читает содержимое документа из хранилища данных.
        /// По умолчанию не выполняет никаких действий, конкретные провайдеры должны
        /// переопределить этот метод для реализации логики чтения документов.
        /// </summary>
        /// <param name="id">Идентификатор документа для чтения</param>
        /// <param name="readAction">Действие для обработки потока данных документа</param>
        /// <returns>Нет возвращаемого значения</returns>
        public virtual void ReadDocument(string id, Action<Stream> readAction)
        {
        }

        /// <summary>
        /// Обновляет свойства документа в хранилище данных.
        /// По умолчанию не выполняет никаких действий, конкретные провайдеры должны
        /// переопределить этот метод для реализации логики обновления свойств документов.
        /// </summary>
        /// <param name="document">Документ для обновления</param>
        /// <returns>Нет возвращаемого значения</returns>
        public virtual void UpdateDocumentProperties(Document document)
        {
        }

        /// <summary>
        /// Загружает сцену.
        /// По умолчанию возвращает false, конкретные провайдеры должны переопределить
        /// этот метод для реализации логики загрузки сцен.
        /// </summary>
        /// <param name="mergeOption">Опция слияния при загрузке дополнительной сцены</param>
        /// <returns>True, если сцена успешно загружена, иначе false</returns>
        public virtual bool Load(bool mergeOption = false)
        {
            // The base Load runs neither TriggerLoadHandlers nor TriggerAfterLoadHandlers; a
            // provider that wants those handlers notified has to call them itself.
            return false;
        }

        /// <summary>
        /// Действия по пост-обработке после загрузки сцены.
        /// По умолчанию не выполняет никаких действий, конкретные провайдеры могут
        /// переопределить этот метод для выполнения дополнительных операций после загрузки.
        /// </summary>
        /// <returns>Нет возвращаемого значения</returns>
        public virtual void AfterLoad()
        {
        }

        /// <summary>
        /// Сохраняет сцену.
        /// Проверяет, поддерживает ли провайдер сохранение сцен, и запускает
        /// все зарегистрированные обработчики сохранения.
        /// </summary>
        /// <returns>True, если сцена успешно сохранена, false если провайдер не поддерживает сохранение сцен</returns>
        public virtual bool Save()
        {
            // Save handlers fire only when CanSaveScene is true, and this method stores nothing
            // itself. An override that does not call it leaves every ISaveHandler unnotified.
            if (!CanSaveScene)
                return false;
            // запустим триггер
            TriggerSaveHandlers();
            return true;
        }

        /// <summary>
        /// Запускает все зарегистрированные обработчики загрузки сцены через систему IoC.
        /// Вызывает обработчик загрузки для каждого зарегистрированного ILoadHandler.
        /// </summary>
        /// <param name="mergeOption">Опция слияния, передаваемая обработчикам</param>
        /// <returns>Нет возвращаемого значения</returns>
        protected void TriggerLoadHandlers(bool mergeOption)
        {
            // Handlers are resolved from IoC.Default on every call and run one after another in
            // the order the container returns them; an exception from one stops the rest.
            foreach (var handler in IoC.Default.GetAll<ILoadHandler>())
                handler.Load(this, mergeOption);
        }

        /// <summary>
        /// Запускает все зарегистрированные обработчики проверки сцены через систему IoC.
        /// Вызывает обработчик проверки для каждого зарегистрированного ICheckHandler.
        /// </summary>
        /// <returns>Нет возвращаемого значения</returns>
        protected void TriggerAfterLoadHandlers()
        {
            // This runs ICheckHandler.Check for each registered handler, with the provider as its
            // only argument and no merge flag.
            foreach (var handler in IoC.Default.GetAll<ICheckHandler>())
                handler.Check(this);
        }


        /// <summary>
        /// Запускает все зарегистрированные обработчики сохранения сцены через систему IoC.
        /// Вызывает обработчик сохранения для каждого зарегистрированного ISaveHandler.
        /// </summary>
        /// <returns>Нет возвращаемого значения</returns>
        protected void TriggerSaveHandlers()
        {
            // Reached from Save only after the CanSaveScene check; ordering and exception
            // behaviour match the other triggers.
            foreach (var handler in IoC.Default.GetAll<ISaveHandler>())
                handler.Save(this);
        }

        /// <summary>
        /// Запускает все зарегистрированные обработчики импорта документов через систему IoC.
        /// Создает объект Document с переданными параметрами и вызывает обработчик импорта
        /// для каждого зарегистрированного IDocumentImportHandler.
        /// </summary>
        /// <param name="externalFileName">Путь к внешнему файлу</param>
        /// <param name="docType">Тип документа</param>
        /// <param name="id">Идентификатор документа</param>
        /// <returns>Нет возвращаемого значения</returns>
        private void TriggerImportHandlers(string externalFileName, Document.DocumentTypes docType, string id)
        {
            // Each handler receives its own new Document built from the returned id and the bare
            // file name, since Path.GetFileName drops the directory: in\a.pdf becomes a.pdf. It is
            // not the instance listed by Documents.
            foreach (var handler in IoC.Default.GetAll<IDocumentImportHandler>())
                handler.ImportDocument(new Document(this, id, Path.GetFileName(externalFileName),
                    docType, null));
        }

        /// <summary>
        /// Запускает все зарегистрированные обработчики удаления документов через систему IoC.
        /// Вызывает обработчик удаления для каждого зарегистрированного IDocumentDeletionHandler,
        /// передавая объект удаляемого документа.
        /// </summary>
        /// <param name="documentToDelete">Документ, который будет удален</param>
        /// <returns>Нет возвращаемого значения</returns>
        private void TriggerDocumentDeleteHandlers(Document documentToDelete)
        {
            // ToList resolves every handler before the first one runs, and all of them receive the
            // same Document instance found before deletion.
            IoC.Default.GetAll<IDocumentDeletionHandler>().ToList().ForEach(h => h.DeleteDocument(documentToDelete));
        }

        /// <summary>
        /// Сохраняет сцену как новый файл, если провайдер поддерживает эту функцию.
        /// По умолчанию возвращает false, конкретные провайдеры должны переопределить
        /// этот метод для реализации логики сохранения как нового файла.
        /// </summary>
        /// <returns>True, если сохранение прошло успешно, иначе false</returns>
        public virtual bool SaveAs()
        {
            return false;
        }

        /// <summary>
        /// Создает новый экземпляр провайдера данных текущего типа.
        /// Метод использует рефлексию для создания нового объекта того же типа,
        /// что и текущий провайдер, для создания новой сцены с аналогичными возможностями.
        /// </summary>
        /// <returns>Новый экземпляр IDataProvider того же типа, что и текущий провайдер</returns>
        /// <remarks>Этот метод позволяет создавать новые экземпляры провайдера для работы с отдельными сценами</remarks>
        public IDataProvider CreateNew()
        {
            // The concrete type needs a public parameterless constructor, or Activator throws
            // MissingMethodException. The instance is created directly rather than through
            // Ninject, so no dependencies are injected into it.
            return (IDataProvider)Activator.CreateInstance(GetType());
        }

        /// <summary>
        /// Ищет элементы в другой сцене с такими же свойствами, как и заданные в текущем провайдере.
        /// По умолчанию возвращает пустые списки совпадающих и отсутствующих идентификаторов,
        /// конкретные провайдеры должны переопределить этот метод для реализации 
        /// логики сравнения схем и поиска совпадений между сценами.
        /// </summary>
        /// <param name="package">Пакет другой сцены для сравнения</param>
        /// <param name="isOriginal">Флаг, показывающий, является ли сравнение для базовой сцены</param>
        /// <returns>Кортеж из (идентификаторов созданных выработок, идентификаторов созданных вентобъектов)</returns>
        public virtual (List<Guid> createdRibsIds, List<Guid> createdRibItemsIds) CompareSchemes(Package package, bool isOriginal = false)
        {
            // Two new empty lists are returned on every call, so callers may fill or change them;
            // the first item holds the created rib ids, the second the created rib item ids.
            return (new List<Guid>(), new List<Guid>());
        }

        /// <summary>
        /// Загружает позиции (узлы) из сцены.
        /// По умолчанию возвращает пустой список позиций, конкретные провайдеры должны
        /// переопределить этот метод для загрузки своих позиций из пакета сцены.
        /// </summary>
        /// <param name="package">Пакет сцены для загрузки позиций</param>
        /// <returns>Перечисление позиций из сцены</returns>
        public virtual IEnumerable<INode> LoadPositions(Package package)
        {
            // A new empty list on each call, never null, so callers can enumerate the result
            // without a check.
            return new List<INode>();
        }
    }

}
