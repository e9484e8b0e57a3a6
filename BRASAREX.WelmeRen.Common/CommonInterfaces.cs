using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common {
    /// <summary>
    /// Интерфейс корректировки координат курсора
    /// </summary>
    public interface IMouseLocationCorrector
    {
        /// <summary>
        /// Порядок применения корректировки
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Использует ли данный корректор данных об экранной геометрии
        /// </summary>
        bool UsesSceneGeometryInfo { get; }
        
        /// <summary>
        /// Проверяет применим ли данный корректор в данный момент
        /// </summary>
        bool IsCurrentlyApplicable { get; }

        /// <summary>
        /// Корректирует координаты курсора
        /// </summary>
        /// <param name="mouseLocation">Координаты курсора</param>
        /// <param name="screenGeometry">Информация об экранной геометрии</param>
        /// <returns>Корректные координаты курсора или null если координаты корректировать нет необходимости</returns>
        Point? MouseLocation(Point mouseLocation, ScreenGeometryInfo screenGeometry);

        /// <summary>
        /// Перечищает используемые данные после завершенного поиска
        /// </summary>
        void Finish();
    }

    /// <summary>
    /// Интерфейс объекта навигации по графическим объектам
    /// </summary>
    public interface INavigator {
        /// <summary>
        /// Нажата ли клавиша Shift
        /// </summary>
        bool? ShiftIsPressed { get; set; }

        /// <summary>
        /// Нажата ли клавиша Control
        /// </summary>
        bool? ControlIsPressed { get; set; } 

        /// <summary>
        /// Видимый участок схемы
        /// </summary>
        Rect Viewport { get; set; }

        /// <summary>
        /// Особый видимый участок схемы, который следует установить по завершению проекции схемы
        /// </summary>
        Nullable<Rect> ViewportToReturn { get; set; }

        /// <summary>
        /// Сменить обзорную часть схемы
        /// </summary>
        /// <param name="dX">Сдвиг по x</param>
        /// <param name="dY">Сдвиг по y</param>
        void MoveViewPort(double dX, double dY);

        /// <summary>
        /// Область видимости схемы
        /// </summary>
        Geometry ClipArea { get; set; }

        /// <summary>
        /// Масштаб навигации
        /// </summary>
        double Scale { get; set; }

        /// <summary>
        /// Событие изменения масштаба
        /// </summary>
        event EventHandler ScaleChanged;

        /// <summary>
        /// Графический объект, который следует возвратить при позиционировании курсора, даже если под курсором находится другой графический объект
        /// </summary>
        IVisualObject HitTestObjectToReturn { get; set; }

        /// <summary>
        /// Works together with HitTestObjectToReturn. Setting the object alone does not turn on
        /// substitution, so callers set both and clear both when they are done.
        /// </summary>
        bool UseHitTestObjectToReturn { get; set; }

        /// <summary>
        /// Тестирует находится ли графический объект в области курсора
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <returns>Результат проверки попадания</returns>
        HitTestResult HitTest(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Найти все графические объекты, которые находятся в области курсора, используя обратный вызов для тестирования попадания
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <param name="hitTestCallback">Функция обратного вызова теста попадания</param>
        void HitTestCallback(AlgorithmMouseEventArgs e, Func<HitTestResult, HitTestResultBehavior> hitTestCallback);

        /// <summary>
        /// Заменить переданный графический объект объектом, который должен быть возвращен при позиционировании
        /// </summary>
        /// <param name="visualObject">Заменяемый графический объект</param>
        /// <returns>Найденный графический объект</returns>
        IVisualObject HittedObject(IVisualObject visualObject);

        /// <summary>
        /// Найти первый графический объект, находящийся в области курсора, который так же удовлетворяет заданным условиям
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <param name="filter">Функция фильтра</param>
        /// <returns>Данные о попадании в графические объекты</returns>
        IVisualObject HitTestVisualObject(AlgorithmMouseEventArgs e, Func<IVisualObject, bool> filter = null);

        /// <summary>
        /// Найти первую видимую выработку, которая находится в области курсора
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <returns>Выработка или null</returns>
        IRib HitTestVisibleRib(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Найти первый графический объект из группы RibItems, который отображается и находится в области курсора
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <returns>Графический объект RibItem или null</returns>
        IRibItem HitTestVisibleRibItem(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Найти первый графический объект RibEndNode, который отображается и находится в области курсора
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <returns>Графический объект RibEndNode или null</returns>
        IRibEndNode HitTestVisibleRibEndNode(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Найти первый узел, который отображается и находится в области курсора
        /// </summary>
        /// <param name="e">Параметры события мыши</param>
        /// <returns>Узел или null</returns>
        INode HitTestVisibleNode(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Converts a point in scene coordinates into the navigator's coordinate space.
        /// </summary>
        Point NavigatorLocation(Point sceneLocation);
        /// <summary>
        /// The cursor currently shown over the navigator. Setting it changes what the user sees.
        /// </summary>
        Cursor Cursor { get; set; }
        /// <summary>
        /// Current pointer position. It is read-only, so it cannot be used to move the pointer.
        /// </summary>
        Point MouseLocation { get;  }
        /// <summary>
        /// True while the left mouse button is held. Drag logic can read this instead of tracking
        /// button events itself.
        /// </summary>
        bool IsLeftButtonDown { get; }

        /// <summary>
        /// Tooltip content shown over the navigator. It is typed as object, so either text or an
        /// element can be assigned.
        /// </summary>
        object ToolTip { get; set; }

        /// <summary>
        /// Raised on a mouse button press over the navigator.
        /// </summary>
        event MouseButtonEventHandler MouseDown;
        /// <summary>
        /// Raised on a mouse button release over the navigator. It pairs with MouseDown for click
        /// and drag handling.
        /// </summary>
        event MouseButtonEventHandler MouseUp;
    }

    /// <summary>
    /// Интерфейс узла
    /// </summary>
    public interface INode: ITopLayerLevelObject, ILayerLevelObject , IVisualObject, IPropertyBag, IObjectWithId, ITextSearchable,
        IObjectWithCustomFields {
        
        /// <summary>
        /// Имя документа, связанного с рудничным поверхностным объектом
        /// </summary>
        string DocumentId { set; get; }

        /// <summary>
        /// Код рудничного поверхностного объекта
        /// </summary>
        int ItemCode { get; }

        /// <summary>
        /// Координаты абсолютные
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// Альтитуда
        /// </summary>
        double Elevation { get; set; }

        /// <summary>
        /// Таблица последних выбранных точек выработки
        /// </summary>
        INodeRefMark[] LastSelectedRefMarks { get; set; }

        /// <summary>
        /// Абсолютная координата точки по горизонтали
        /// </summary>
        double X { get; set; }
        
        /// <summary>
        /// Абсолютная координата точки по вертикали
        /// </summary>
        double Y { get; set; }

        /// <summary>
        /// Инициализирована ли высотная адыметка
        /// </summary>
        bool ElevationIsInitialize { get; set; }

        /// <summary>
        /// Угол поворота узла
        /// </summary>
        double RotationAngle { get; set; }

        /// <summary>
        /// Точки ведения по узлу
        /// </summary>
        IEnumerable<INodeRefMark> RefMarks { get; }

        /// <summary>
        /// Строка содержащая описанные точки ведения по узлу
        /// </summary>
        string RefMarksText { get; set; }

        /// <summary>
        /// Толщина линий от точек ведения
        /// </summary>
        double RefMarkLineThickness { get; set; }

        /// <summary>
        /// Имя аварийного файла, связанное с узлом
        /// </summary>
        string EmergencyReportFileName { get; set; }

        /// <summary>
        /// Список направлений выходов из БС
        /// </summary>
        List<RouteSettings> Routes { get; set; }

        /// <summary>
        /// Список мероприятий
        /// </summary>
        List<PrecautionsData> Precautions { get; set; }

        /// <summary>
        /// Возвращает список мероприятий
        /// </summary>
        /// <returns>Список мероприятий</returns>
        List<PrecautionsData> GetPrecautions();

        /// <summary>
        /// Возвращает список направлений выходов из БС
        /// </summary>
        /// <returns>Список направлений выходов из БС</returns>
        List<RouteSettings> GetRoutes();

        /// <summary>
        /// Является ли объект графическим объектом, представляющим позицию 
        /// </summary>
        bool IsEmergencyPosition();

        /// <summary>
        /// Является ли объект графическим объектом, представляющим позицию более эффективного аппарата
        /// </summary>
        bool IsEmergencyCopyPosition();

        /// <summary>
        /// Broader test than IsEmergencyPosition and IsEmergencyCopyPosition. It tells whether the
        /// node represents a position at all.
        /// </summary>
        bool IsPosition();

        /// <summary>
        /// Возвращает цвет рамки для графического объекта, представляющего позицию
        /// </summary>
        /// <returns>Цвет рамки</returns>
        Color GetPositionBorderColor();

        /// <summary>
        /// Name of the field that GetPositionBorderColor reads the border color from.
        /// </summary>
        string PositionBorderColorField { get; }

        /// <summary>
        /// Возвращает тип вентиляторного режима для графического объекта, представляющего позицию
        /// </summary>
        /// <returns>Тип вентиляторного режима</returns>
        VentTypes GetPositionVentType();
        
        /// <summary>
        /// Name of the field that GetPositionVentType reads the fan mode from.
        /// </summary>
        string PositionVentTypeField { get; }

        /// <summary>
        /// Возвращает название позиции для графического объекта, представляющего позицию
        /// </summary>
        /// <returns>Название позиции</returns>
        string GetPositionName();
        
        /// <summary>
        /// Name of the field that GetPositionName reads the position name from.
        /// </summary>
        string PositionNameField { get; }

        /// <summary>
        /// Возвращает описание позиции для графического объекта, представляющего позицию
        /// </summary>
        /// <returns>Описание позиции</returns>
        string GetPositionDescription();
        
        /// <summary>
        /// Name of the field that GetPositionDescription reads the description from.
        /// </summary>
        string PositionDescriptionField { get; }
        
        /// <summary>
        /// Name of the field that holds the Id of the main position this node refers to.
        /// </summary>
        string MainPositionIdField { get; }

        /// <summary>
        /// Удалить все точки ведения
        /// </summary>
        void ClearRefMarks();

        /// <summary>
        /// Добавить точку ведения
        /// </summary>
        /// <param name="refMarkPoint">Координаты точки ведения</param>
        /// <param name="elevation">Высотная отметка точки ведения</param>
        /// <param name="addVisualObject">Добавлять объект к представлению</param>
        /// <returns>Графический объект точки ведения</returns>
        INodeRefMark AddRefMark(Point refMarkPoint, double elevation, bool addVisualObject = true);
        
        /// <summary>
        /// Attaches an existing ref mark object to this node. AddRefMark, by contrast, builds a new
        /// mark from a point and an elevation.
        /// </summary>
        void AddRefMarkToNode(INodeRefMark newRefMark);

        /// <summary>
        /// Перестроить график точки ведения
        /// </summary>
        /// <param name="refMarkIndex">Индекс точки ведения</param>
        /// <param name="refMarkPoint">Новые координаты точки ведении</param>
        void SetRefMarkLocation(int refMarkIndex, Point refMarkPoint, bool refresh = false);

        /// <summary>
        /// Удалить точку ведения
        /// </summary>
        /// <param name="refMarkIndex">Индекс точки ведения</param>
        void RemoveRefMark(int refMarkIndex);

        /// <summary>
        /// Удалить точку ведения по GUID
        /// </summary>
        /// <param name="guid"></param>
        void RemoveRefMark(Guid guid);

        /// <summary>
        /// Открыть документ ОВ объекта при помощи средств OS
        /// </summary>
        void OpenDocument();

        /// <summary>
        /// Opens the node's document for editing. afterUpdateAction is optional and, when given,
        /// runs after the document has been updated.
        /// </summary>
        void OpenDocumentForEditing(Action afterUpdateAction = null);

        /// <summary>
        /// Сохранить время последнего обновления документа ОВ
        /// </summary>
        void SaveDocumentUpdateTime();

        /// <summary>
        /// Вернуть время последнего обновления документа ОВ
        /// </summary>
        /// <returns>Время последнего обновления документа ОВ</returns>
        Nullable<DateTime> DocumentUpdateTime();

        /// <summary>
        /// Шаблон поверхностного узла
        /// </summary>
        INodeTemplate Template { get; }

        /// <summary>
        /// Перезагрузить шаблон поверхностного узла
        /// </summary>
        void RefreshTemplate();

        /// <summary>
        /// Координаты точки присоединения линии к точке ведения
        /// </summary>
        Point RefLineAttachmentPoint(INodeRefMark refMark);

        /// <summary>
        /// Найти абсолютные координаты для указанных координат, заданных относительно вентиляторного узла
        /// </summary>
        /// <param name="relativeLocation">Координаты относительно вентиляторного узла</param>
        /// <returns>Координаты вентиляторного узла</returns>
        Point AbsoluteLocation(Point relativeLocation);

        /// <summary>
        /// Найти координаты относительно узла для указанных абсолютных координат
        /// </summary>
        /// <param name="absoluteLocation">Абсолютные координаты</param>
        /// <returns>Координаты относительно вентиляторного узла</returns>
        Point RelativeLocation(Point absoluteLocation);

        /// <summary>
        /// Найти вектор относительно узла для абсолютного вектора
        /// </summary>
        /// <param name="absoluteVector">Абсолютный вектор</param>
        /// <returns>Вектор относительно вентиляторного узла</returns>
        Vector RelativeVector(Vector absoluteVector);
        
        /// <summary>
        /// Pastes a previously copied operating part into this node.
        /// </summary>
        void PasteOperatingPart();
    }

    /// <summary>
    /// Интерфейс прорисовки поверхностного узла до того как начнется процесс рендеринга
    /// </summary>
    public interface INodePreRenderTemplate {
        /// <summary>
        /// Порядок выполнения пре-рендеринга шаблонов
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Может ли объект производить прорисовку выработки
        /// </summary>
        /// <param name="node">Прорисовываемая выработка</param>
        bool IsApplicable(INode node);

        /// <summary>
        /// Прорисовывает поверхностный узел
        /// </summary>
        /// <param name="node">Прорисовываемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(INode node, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс узла, представляющего точку ведения, приходящую в шахтное поле
    /// </summary>
    public interface INodeRefMark: ITopLayerLevelObject, ILayerLevelObject, IVisualObject, IPropertyBag, IObjectWithId {

        /// <summary>
        /// Вентиляторный узел, к которому принадлежит точка ведения
        /// </summary>
        INode Node { get; set; }

        /// <summary>
        /// Координаты точки
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// Была ли инициализирована отметка высоты
        /// </summary>
        bool IsElevationInitialized { get; set; }

        /// <summary>
        /// Высотная отметка
        /// </summary>
        double Elevation { get; set; }

        /// <summary>
        /// Выработка, к которой была привязана данная точка ведения
        /// </summary>
        IRib Rib { get; }

        /// <summary>
        /// Отрезок выработки , к которой была привязана данная точка ведения
        /// </summary>
        IRibSegment RibSegment { get; set; }

        /// <summary>
        /// Смещение от начала отрезка
        /// </summary>
        double RibSegmentOffset { get; set; }

        /// <summary>
        /// Относительное смещение по отрезку
        /// </summary>
        double RibSegmentRelativeOffset { get; set; }

        /// <summary>
        /// Pen, используемый для рисования RefLine
        /// </summary>
        Pen RefLinePen { get; }

        /// <summary>
        /// Лежит ли точка pt внутри точки ведения объекта
        /// </summary>
        bool IsPointInsideRefMark(Point pt);

        /// <summary>
        /// Пересчитать координаты точки
        /// </summary>
        void RecalculateLocation();
    }

    /// <summary>
    /// Интерфейс шаблона поверхностного узла
    /// </summary>
    public interface INodeTemplate {
        /// <summary>
        /// Родительский вентиляторный узел, в рамках которого создан шаблон
        /// Может равняться null, если шаблон не добавлен в схему
        /// </summary>
        INode ParentNode { get; set; }

        /// <summary>
        /// Код шаблона
        /// </summary>
        int Code { get; }

        /// <summary>
        /// Сокращение, используемое в описании точки ведения прихода вентиляционной струи в шахтное поле
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Краткое описание шаблона
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Режим отображения поверхностного элемента
        /// Null если данный режим не может быть отображен
        /// </summary>
        Nullable<Guid> DisplayModeId { get; }

        /// <summary>
        /// Алгоритм добавления выработки, используемый по умолчанию при добавлении выработки на схему
        /// </summary>
        IAddNodeAlgorithm AddNodeAlgorithm { get; }

        /// <summary>
        /// Смещение точки вращения от графического объекта
        /// </summary>
        Nullable<Point> RotationPoint { get; }

        /// <summary>
        /// Значок поверхностного узла
        /// </summary>
        ImageSource Icon { get; }

        /// <summary>
        /// Получить описывающий прямоугольник для объекта
        /// </summary>
        /// <returns>Описывающий прямоугольник для объекта</returns>
        Rect Perimeter();

        /// <summary>
        /// Рисовать линии от точки ведения выработки к базовой точке отрезка выработки
        /// </summary>
        bool RefLinesAreDrawnFromCenter { get; }

        /// <summary>
        /// Стиль рисования RefLine
        /// </summary>
        DashStyle RefLinesDashStyle { get; }

        /// <summary>
        /// Цвет RefLines
        /// </summary>
        Color RefLinesColor { get; }

        /// <summary>
        /// Отображается ли объект на схеме в данный момент
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Установить выделение отдельного элемента
        /// </summary>
        /// <param name="location">Координаты подсвечиваемого элемента</param>
        /// <returns>Если подсветка была произведена - true, иначе - false</returns>
        bool SetInnerSelection(Point location);

        /// <summary>
        /// Очистить подсветку элемента
        /// </summary>
        void ClearInnerSelection();

        /// <summary>
        /// Отрисовка графического объекта
        /// </summary>
        /// <param name="drawingContext">Поверхность визуализации</param>
        void OnRender(DrawingContext drawingContext);

        /// <summary>
        /// Число плиток для отображения в детальной легенде
        /// </summary>
        int LegendTileCount { get; }

        /// <summary>
        /// Текст, отображаемый на плитке с индексом legendTileIndex в детальной легенде
        /// </summary>
        /// <param name="legendTileIndex">Индекс плитки</param>
        /// <returns>Текст, отображаемый на плитке с индексом legendTileIndex в детальной легенде</returns>
        string LegendTileText(int legendTileIndex);

        /// <summary>
        /// Отрисовка графического объекта на плитке детальной легенды
        /// </summary>
        /// <param name="drawingContext">Поверхность визуализации</param>
        /// <param name="legendTileIndex">Индекс отображаемой плитки</param>
        void OnRenderLegendTile(DrawingContext drawingContext, int legendTileIndex);

        /// <summary>
        /// Сделать полную копию шаблона
        /// </summary>
        /// <returns>Копию шаблона</returns>
        INodeTemplate Copy();

        /// <summary>
        /// Должен ли объект отображаться в интерфейсе
        /// </summary>
        bool IsUIVisible { get; }

        /// <summary>
        /// Вес элемента при сортировке отображения
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Краткое описание поверхностного элемента
        /// </summary>
        string NodeInfo();

        /// <summary>
        /// Текст для поиска на схеме
        /// </summary>
        /// <returns>Текст для поиска на схеме</returns>
        string SearchableText();

        /// <summary>
        /// Увеличить размер графического представления
        /// </summary>
        /// <returns>Если удалось увеличить размер - true, иначе - false</returns>
        bool Enlarge();

        /// <summary>
        /// Уменьшить размер графического представления
        /// </summary>
        /// <returns>Если удалось уменьшить размер - true, иначе - false</returns>
        bool Reduce();

        /// <summary>
        /// Shortcuts the node template registers by default. An empty sequence means none.
        /// </summary>
        IEnumerable<KeyboardShortcut> DefaultShortcuts();

        /// <summary>
        /// Отдать описание составных элементов объекта, для отображения списка слоёв
        /// </summary>
        SceneVisualInfo[] VisualDescription();

        /// <summary>
        /// Дефолтные значения свойств, для ситуации когда на объекте имеются не установленные свойства
        /// </summary>
        void SetDefaultProperties();
        /// <summary>
        /// Optional stacking weight for the node. Null means the template gives no explicit
        /// z-order.
        /// </summary>
        double? ZOrderIndex { get; }
    }

    /// <summary>
    /// Интерфейс сервиса шаблонов поверхностных узлов
    /// </summary>
    public interface INodeTemplateService {
        /// <summary>
        /// Шаблоны поверхностных узлов
        /// </summary>
        IEnumerable<INodeTemplate> Templates { get; }

        /// <summary>
        /// Найти шаблон с найденным кодом
        /// </summary>
        /// <param name="templateCode">Код поверхностного узла</param>
        /// <returns>Найденный шаблон поверхностного узла</returns>
        INodeTemplate Template(int templateCode);
    }

    /// <summary>
    /// Интерфейс сервиса уведомлений
    /// </summary>
    public interface INotificationService {
        
        /// <summary>
        /// Уведомить пользователя
        /// </summary>
        /// <param name="messageHeader">Заголовок сообщения</param>
        /// <param name="messageBody">Сообщение для пользователя</param>
        /// <returns>Id сообщения</returns>
        Guid Notify(string messageHeader, string messageBody);

        /// <summary>
        /// Уведомить пользователя о возможности отмены действия
        /// </summary>
        /// <param name="messageHeader">Заголовок сообщения</param>
        /// <param name="messageBody">Сообщение для пользователя</param>
        /// <param name="action">Действие, которое следует выполнить при отмене сообщения</param>
        /// <returns>Id сообщения</returns>
        Guid OfferActionCancellation(string messageHeader, string messageBody, Action action);

        /// <summary>
        /// Удалить сообщение
        /// </summary>
        /// <param name="notificationId">Id уведомления</param>
        void RemoveNotification(Guid notificationId);
    }

    /// <summary>
    /// Интерфейс индикатора свойств объектов
    /// </summary>
    public interface IObjectIndicator {
        /// <summary>
        /// Id инидкатора
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Отображаемое имя индикатора в UI 
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Имя группы индикаторов
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Вес в группе
        /// </summary>
        double GroupIndex { get; }

        /// <summary>
        /// Вес свойства при упорядочивании
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Единицы измерения объекта
        /// </summary>
        string UnitOfMeasure { get; }

        /// <summary>
        /// Сокращенное отображается имя индикатора в UI
        /// </summary>
        string ShortDisplayName { get; }

        /// <summary>
        /// Будет ли индикатор отображен в окне поиска
        /// </summary>
        bool IsSearchVisible { get; }

        /// <summary>
        /// Отображаемое значение индикатора
        /// </summary>
        /// <param name="visualObject">Графический объект</param>
        /// <returns>Строка для отображения значения индикатора</returns>
        string ValueStr(IObjectWithCustomFields visualObject);
    }

    /// <summary>
    /// Интерфейс индикатора, связанного с характеристикой объекта
    /// </summary>
    public interface IObjectQuantityIndicator {
        /// <summary>
        /// Id характеристики
        /// </summary>
        Guid QuantityId { get; }
    }

    /// <summary>
    /// Интерфейс, для объекта, который добавляет поля в IModelObject
    /// </summary>
    public interface IObjectWithCustomFields {
        /// <summary>
        /// Поля, добавленные к объекту
        /// </summary>
        FieldCollection CustomFields { get; set; }
    }
    

    /// <summary>
    /// Интерфейс, имеющий уникальный идентификатор невзирая на позицию в графе.
    /// </summary>
    public interface IObjectWithId {

        /// <summary>
        /// Уникальный идентификатор объекта
        /// </summary>
        Guid Id { get; set; }
    }

    /// <summary>
    /// Implemented by objects whose fields change per ventilation mode. The outer key is the object
    /// type, and the inner key is the Id of the object the mode switches to.
    /// </summary>
    public interface IObjectWithVentModeFields {

        /// <summary>
        /// Тип объекта, его id и ассоциированные поля для переключения рдежима на этот объект
        /// </summary>
        IDictionary<VentModeObjectTypes, IDictionary<Guid,FieldCollection> > VentModeFields  { get; set; }

    }

    /// <summary>
    /// Интерфейс сервиса работы с параметрами
    /// </summary>
    public interface IOptions {
        /// <summary>
        /// Загрузить параметр из настроек
        /// </summary>
        /// <param name="optionName">Имя параметра</param>
        /// <returns>Значение параметра или null если параметр не найден</returns>
        string LoadOption(string optionName);
        
        /// <summary>
        /// Установить параметр
        /// </summary>
        /// <param name="optionName">Имя параметра</param>
        /// <param name="optionValue">Значение параметра</param>
        void SetOption(string optionName, string optionValue);

        /// <summary>
        /// Сохранить в преистентном хранилище значения, установленные ранее при помощи метода SetOption
        /// </summary>
        void Save();
    }

    /// <summary>
    /// Интерфейс формы параметров
    /// </summary>
    public interface IOptionsForm {
        /// <summary>
        /// Id формы параметров
        /// </summary>
        Guid Id { get; }
        
        /// <summary>
        /// Отображаемое имя формы параметров
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Порядок отображения формы
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Форма параметров, загружаемая в UI
        /// </summary>
        FrameworkElement UI { get; }

        /// <summary>
        /// Инииализировать форму параметров
        /// </summary>
        void InitializeForm();
        
        /// <summary>
        /// Сохранить изменения
        /// </summary>
        void Save();
    }

    /// <summary>
    /// Интерфейс характеристики объекта
    /// </summary>
    public interface IPhysicalQuantity {
        /// <summary>
        /// Id характеристики
        /// </summary>
        Guid Id { get; }
        
        /// <summary>
        /// Имя в UI
        /// </summary>
        string DisplayName { get; }
    }

    /// <summary>
    /// Интерфейс сервиса работы с физическими величинами
    /// </summary>
    public interface IPhysicalQuantityService {
        /// <summary>
        /// Системы единиц измерения
        /// </summary>
        IEnumerable<ISystemOfUnits> SystemsOfUnits { get; }
        
        /// <summary>
        /// Характеристики объектов
        /// </summary>
        IEnumerable<IPhysicalQuantity> Quantities { get; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        IEnumerable<IPhysicalQuantityUnit> Units { get; }

        /// <summary>
        /// Найти единицу измерения
        /// </summary>
        /// <param name="unitId">Id единицы измерения</param>
        /// <returns>Найденная единица измерения</returns>
        IPhysicalQuantityUnit Unit(Guid unitId);

        /// <summary>
        /// Найти характеристику объекта
        /// </summary>
        /// <param name="quantityId">Id характеристики</param>
        /// <returns>Найденная характеристика</returns>
        IPhysicalQuantity Quantity(Guid quantityId);

        /// <summary>
        /// Найти единицу измерения, в которой отображается характеристика
        /// </summary>
        /// <param name="quantityId">Id характеристики</param>
        IPhysicalQuantityUnit QuantityUnit(Guid quantityId);

        /// <summary>
        /// Установить единицу измерения харктеристики
        /// </summary>
        /// <param name="quantityId">Id характеристики</param>
        /// <param name="unitId">Id единицы измерения</param>
        /// <returns>true - если единица измерения изменена, false - если единица измерения не изменена</returns>
        bool SetQuantityUnit(Guid quantityId, Guid unitId);

        /// <summary>
        /// Установить систему единиц измерения
        /// </summary>
        /// <param name="systemOfUnitsId">Id системы единиц измерения</param>
        /// <returns>true - если система измерения установлена, false - в противном случае</returns>
        bool SetQuantityUnits(Guid systemOfUnitsId);
        
        /// <summary>
        /// Вернуть текущую систему единиц измерения
        /// </summary>
        /// <returns>Текущая система единиц измерения</returns>
        ISystemOfUnits CurrentSystemOfUnits();

        /// <summary>
        /// Дефолтное форматирование характеристики
        /// </summary>
        /// <param name="quantityId">Id характеристику</param>
        /// <returns>Дефолтное форматирование характеристики</returns>
        PhysicalQuantityUnitFormatting QuantityFormatting(Guid quantityId);

        /// <summary>
        /// Установить форматирование характеристики
        /// </summary>
        /// <param name="quantityId">Id характеристики</param>
        /// <param name="formatting">Новый формат характеристики</param>
        /// <returns>true - новый формат установлен, false - в противном случае</returns>
        bool SetQuantityFormatting(Guid quantityId, PhysicalQuantityUnitFormatting formatting);

        /// <summary>
        /// Восстановить дефолтное форматирование всех характеристик
        /// </summary>
        void RestoreDefaultFormatting();

        /// <summary>
        /// Сообщить об изменении в единицах изменерения характеристик
        /// </summary>
        void Refresh();
    }

    /// <summary>
    /// Интерфейс характеристики объекта в единице системы измерения
    /// </summary>
    public interface IPhysicalQuantityUnit {
        /// <summary>
        /// Id единицы измерения
        /// </summary>
        Guid Id { get; }
        
        /// <summary>
        /// Id характеристики
        /// </summary>
        Guid QuantityId { get; }
        
        /// <summary>
        /// Имя в UI
        /// </summary>
        string DisplayName { get; }
        
        /// <summary>
        /// Обозначение единицы измерения
        /// </summary>
        string UnitStr { get; }
        
        /// <summary>
        /// Ids систем единиц измерения, в которых может использоваться данная единица измерения
        /// </summary>
        IEnumerable<Guid> SystemOfUnitsIds { get; }
        
        /// <summary>
        /// Число исопльзуемое для сортировки единиц измерения в текущей системе единиц измерения 
        /// </summary>
        double PriorityIndex { get; }

        /// <summary>
        /// Дефолтное форматирование единицы измерения
        /// </summary>
        PhysicalQuantityUnitFormatting DefaultFormatting { get; }

        /// <summary>
        /// Представление указанного числа в системе измерения
        /// </summary>
        /// <param name="internalValue">Значение числа в системе СИ</param>
        /// <returns>Значение числа в отображаемой единице измерения</returns>
        double DisplayValue(double internalValue);

        /// <summary>
        /// Представление указанного числа в системе СИ
        /// </summary>
        /// <param name="displayValue">Значение числа в отображаемой единице измерения</param>
        /// <returns>Значение числа в системе СИ</returns>
        double InternalValue(double displayValue);
    }

    /// <summary>
    /// Интерфейс графического объекта, к которому можно прицепить мероприятия
    /// </summary>
    public interface IPositionPrecautionsBase {

        /// <summary>
        /// Id графического объекта
        /// </summary>
        Guid Id { get; set; }
        
        /// <summary>
        /// Имя выводимое в UI
        /// </summary>
        string VisualName { get; }
    }

    /// <summary>
    /// Интерфейс доступа к свойствам объекта
    /// </summary>
    public interface IPropertyBag {
        /// <summary>
        /// Установить свойство
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <param name="propertyValue">Значение свойства</param>
        void SetAttachedProperty(string propertyName, object propertyValue);

        /// <summary>
        /// Вернуть значение свойства
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>Значение свойства</returns>
        object AttachedProperty(string propertyName);

        /// <summary>
        /// Определить имеется ли заданное свойство
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>true - если свойство имеется, false - в противном случае</returns>
        bool HasAttachedProperty(string propertyName);

        /// <summary>
        /// Удалить свойство
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        void RemoveAttachedProperty(string propertyName);

        /// <summary>
        /// Очистить свойства
        /// </summary>
        void ClearAttachedProperties();

        /// <summary>
        /// Индексатор
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>Значение свойства</returns>
        object this[string propertyName] { get; set; }
    }

    /// <summary>
    /// Интерфейс сервиса списка недавно загруженных документов
    /// </summary>
    public interface IRecentFilesService {
        /// <summary>
        /// Список недавно загруженных файлов
        /// </summary>
        ReadOnlyObservableCollection<RecentFileVM> RecentFiles { get; }
        
        /// <summary>
        /// Зарегистрировать файл, как недавно загруженный
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        void RegisterRecentFile(string fileName);

        /// <summary>
        /// Удалить файл из списка недавно загруженных файлов
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        void UnregisterRecentFile(string fileName);
    }

    /// <summary>
    /// Интерфейс сервиса кэширования графических объектов
    /// </summary>
    public interface IRenderCacheService {
        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="color">Цвет</param>
        /// <param name="opacity">Прозрачность</param>
        /// <returns>Графический объект</returns>
        SolidColorBrush SolidColorBrush(Color color, double opacity = 1);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="oldPen">Старое перо</param>
        /// <param name="brush">Кисть</param>
        /// <returns>Графический объект</returns>
        Pen Pen(Pen oldPen, Brush brush);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="brush">Кисть</param>
        /// <param name="thickness">Толщина пера</param>
        /// <returns>Графический объект</returns>
        Pen Pen(Brush brush, double thickness);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="brush">Кисть</param>
        /// <param name="thickness">Толщина пера</param>
        /// <param name="dashStyle">Стиль штриха</param>
        /// <returns>Графический объект</returns>
        Pen Pen(Brush brush, double thickness, DashStyle dashStyle);

        /// <summary>
        /// Перо толщиной 1 для заданной кисти
        /// </summary>
        Pen Pen(Brush brush) => Pen(brush, 1d);

        /// <summary>
        /// Перо со стилем штриха, по умолчанию толщиной 1
        /// </summary>
        Pen Pen(Brush brush, DashStyle dashStyle, double thickness = 1d) => Pen(brush, thickness, dashStyle);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="brush">Кисть</param>
        /// <param name="thickness">Толщина пера</param>
        /// <param name="startLineCap">Начало пера</param>
        /// <param name="endLineCap">Конец пера</param>
        /// <returns>Графический объект</returns>
        Pen Pen(Brush brush, double thickness, PenLineCap startLineCap, PenLineCap endLineCap);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="brush">Кисть</param>
        /// <param name="dashStyle">Стиль штриха</param>
        /// <param name="startLineCap">Начало пера</param>
        /// <param name="endLineCap">Конец пера</param>
        /// <param name="thickness">Толщина пера</param>
        /// <returns>Графический объект</returns>
        Pen Pen(Brush brush, double thickness, DashStyle dashStyle, PenLineCap startLineCap, PenLineCap endLineCap);
    
        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="fontFamily">Семейство шрифтов</param>
        /// <param name="fontIsItalic">Курсивный шрифт</param>
        /// <param name="fontIsBold">Полужирный шрифт</param>
        /// <returns>Графический объект</returns>
        Typeface Typeface(string fontFamily, bool fontIsItalic = false, bool fontIsBold = false);

        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="text">Отображаемый текст</param>
        /// <param name="typeface">Гарнитура при отображении текста</param>
        /// <param name="fontSize">Размер шрифта</param>
        /// <param name="textBrush">Кисть</param>
        /// <param name="maxTextWidth">Максимальная ширина текста</param>
        /// <param name="maxTextHeight">Максимальная высота текста</param>
        /// <param name="horizontalAlignment">Горизонтальное выравнивание</param>
        /// <returns>Графический объект</returns>
        FormattedText FormattedText(string text, Typeface typeface, double fontSize, Brush textBrush, double maxTextWidth = 0, double maxTextHeight = double.MaxValue, TextAlignment horizontalAlignment = TextAlignment.Left);
    
        /// <summary>
        /// Найти графический объект для заданных аргументов
        /// </summary>
        /// <param name="text">Отображаемый текст</param>
        /// <param name="origin">Начальная точка</param>
        /// <returns>Графический объект</returns>
        Geometry FormattedTextGeometry(FormattedText text, Point origin);
    }

    /// <summary>
    /// Интерфейс выработки
    /// </summary>
    public interface IRib: ITopLayerLevelObject, ILayerLevelObject, IVisualObject, IPropertyBag, IObjectWithId, IDirectedVisualObject,
        ITextSearchable,IVisualObjectWithIndicators,IObjectWithCustomFields, ICloneable
    {

        /// <summary>
        /// Граница выработки
        /// </summary>
        IRibBorder RibBorder { get; }
        /// <summary>
        /// Display name of the rib. It is separate from Number.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Номер выработки
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Ширина выработки
        /// </summary>
        double Thickness { get; set; }

        /// <summary>
        /// Ширина границы выработки
        /// </summary>
        double BorderThickness { get; set; }

        /// <summary>
        /// Основное перо при рисовании выработки
        /// </summary>
        Pen InnerPen { get; set; }

        /// <summary>
        /// Перо, использующееся при отрисовке границы выработки
        /// </summary>
        Pen BorderPen { get; set; }

        /// <summary>
        /// Перевернута ли выработка
        /// </summary>
        [Obsolete("Следует разворачивать выработки при помощи команды ReverseRibCommand")]
        bool IsReversed { get; set; }

        /// <summary>
        /// Отрезки выработки
        /// </summary>
        IList<IRibSegment> Segments { get; }

        /// <summary>
        /// Внутренние узлы выработки
        /// </summary>
        IList<IRibInnerNode> InnerNodes { get; }

        /// <summary>
        /// Есть ли выделенные внутренние узлы
        /// </summary>
        bool HasInnerNodeSelected { get; }

        /// <summary>
        /// Выделить все внутренние узлы выработки
        /// </summary>
        void SelectAllInnerNodes();

        /// <summary>
        /// Все узлы выработки
        /// </summary>
        IEnumerable<IRibNode> AllNodes { get; }

        /// <summary>
        /// Начальный узел выработки
        /// </summary>
        IRibEndNode FromNode { get; set; }

        /// <summary>
        /// Конечный узел выработки
        /// </summary>
        IRibEndNode ToNode { get; set; }

        /// <summary>
        /// Базовый отрезок выработки
        /// </summary>
        IRibSegment FirstSegment { get; }

        /// <summary>
        /// The last segment of the rib, the counterpart of FirstSegment.
        /// </summary>
        IRibSegment LastSegment { get; }
        
        /// <summary>
        /// All surface objects on the rib. Each segment also keeps its own Items list.
        /// </summary>
        IList<IRibItem> Items { get; }

        /// <summary>
        /// Точки ведения, привязанные к выработке
        /// </summary>
        IList<INodeRefMark> NodeRefMarks { get; }

        /// <summary>
        /// Добавить внутренний узел после последнего отрезка
        /// </summary>
        /// <param name="ribNode">Внутренний узел выработки</param>
        /// <returns>Внутренний узел выработки</returns>
        IRibInnerNode AddInnerNodeAfterLastSegment(IRibInnerNode ribNode);

        /// <summary>
        /// Добавить внутренний узел перед первым отрезком
        /// </summary>
        /// <param name="ribNode">Внутренний узел выработки</param>
        /// <returns>Внутренний узел выработки</returns>
        IRibInnerNode AddInnerNodeBeforeFirstSegment(IRibInnerNode ribNode);

        /// <summary>
        /// Добавить внутренний узел после отрезка
        /// </summary>
        /// <param name="node">Добавляемый внутренний узел узел выработки</param>
        /// <param name="previousNodeId">Id узла, после которого следует добавить внутренний узел выработки</param>
        /// <returns>Внутренний узел выработки</returns>
        IRibInnerNode AddInnerNode(IRibInnerNode node, Guid previousNodeId);

        /// <summary>
        /// Добавить внутренний узел
        /// </summary>
        /// <param name="location">Координаты внутреннего узла выработки</param>
        /// <returns>Добавленный в выработку внутренний узел выработки</returns>
        IRibInnerNode AddInnerNode(Point location);

        /// <summary>
        /// Удалить внутренний узел
        /// </summary>
        /// <param name="ribNode">Удаляемый узел</param>
        void RemoveInnerNode(IRibInnerNode ribNode);

        /// <summary>
        /// Удалить последний внутренний узел
        /// </summary>
        /// <returns>Удаленный в выработку внутренний узел выработки</returns>
        IRibInnerNode RemoveLastInnerNode();

        /// <summary>
        /// Удалить первый внутренний узел
        /// </summary>
        /// <returns>Удаленный в выработку внутренний узел выработки</returns>
        IRibInnerNode RemoveFirstInnerNode();
        
        /// <summary>
        /// Найти ближайший к точке узел выработки
        /// </summary>
        /// <param name="location">Координаты точки</param>
        /// <returns>Ближайший к точке узел</returns>
        IRibNode ClosestNode(Point location);

        /// <summary>
        /// Найти ближайший к точке узел выработки
        /// </summary>
        /// <param name="point">Координаты точки</param>
        /// <param name="distance">Расстояние до точки</param>
        /// <returns>Ближайший к точке узел</returns>
        IRibNode ClosestNode(Point point, out double distance);

        /// <summary>
        /// Найти ближайший к точке отрезок выработки
        /// </summary>
        /// <param name="location">Координаты точки</param>
        /// <returns>Ближайший к точке отрезок выработки</returns>
        IRibSegment ClosestSegment(Point location);

        /// <summary>
        /// Найти ближайший к точке отрезок выработки
        /// </summary>
        /// <param name="location">Координаты точки </param>
        /// <param name="closestPoint">Ближайшая к заданной точке точка принадлежащая отрезку выработки</param>
        /// <returns>Ближайший к точке отрезок выработки</returns>
        IRibSegment ClosestSegment(Point location, out Point closestPoint);

        /// <summary>
        /// Найти ближайший к точке отрезок выработки
        /// </summary>
        /// <param name="location">Координаты точки </param>
        /// <param name="distance">Расстояние до точки</param>
        /// <returns>Ближайший к точке отрезок выработки</returns>
        IRibSegment ClosestSegment(Point location, out double distance);

        /// <summary>
        /// Найти ближайший к точке отрезок выработки
        /// </summary>
        /// <param name="location">Координаты точки </param>
        /// <param name="closestPointOnSegment">Ближайшая к заданной точке точка принадлежащая отрезку выработки</param>
        /// <param name="distance">Расстояние до точки</param>
        /// <returns>Ближайший к точке отрезок выработки</returns>
        IRibSegment ClosestSegment(Point location, out Point closestPointOnSegment, out double distance);

        /// <summary>
        /// Самый длинный отрезок
        /// </summary>
        IRibSegment LongestSegment();

        /// <summary>
        /// Перестроить геометрию
        /// </summary>
        void UpdateGeometry();

        /// <summary>
        /// Перерисовать точки ведения выработки
        /// </summary>
        void CalculateRefMarkLocation();

        /// <summary>
        /// Пересчитать координаты средней точки
        /// </summary>
        void RekalcMidPointForChangingProjection();

        /// <summary>
        /// Прорисовать границу выработки
        /// </summary>
        /// <param name="ctx">Контекст рисования</param>
        void RenderBorder(DrawingContext ctx);

        /// <summary>
        /// Реальная длина выработки в отображаемых единицах измерения
        /// </summary>
        double ScreenLength();

        /// <summary>
        /// Геометрическая длина выработки
        /// </summary>
        double SchemaLength();

        /// <summary>
        /// Длина в проекции NE
        /// </summary>
        /// <returns>Длина в проекции NE</returns>
        double NorthEastLength();

        /// <summary>
        /// Реальная длина выработки в метрах
        /// </summary>
        /// <returns>Реальная длина выработки</returns>
        double RealLength();

        /// <summary>
        /// Устанавливается ли вручную длина выработки
        /// </summary>
        bool LengthIsUserDefined { get; set; }
        
        /// <summary>
        /// Длина выработки установленная вручную
        /// </summary>
        double UserDefinedLength { get; set; }
        
        /// <summary>
        /// Связанные с выработкой выработки
        /// </summary>
        IEnumerable<IRib> ConnectedRibs();
        
        /// <summary>
        /// Полностью перезагрузить свойства выработки
        /// </summary>
        void RefreshAll();

        /// <summary>
        /// Была ли выработка разрушена
        /// </summary>
        [Obsolete("Устаревшее свойство")]
        bool IsDestroyed { get; set; }
        
        /// <summary>
        /// Необходима ли подсветка как выработки-тупика
        /// </summary>
        bool DeadEndRibNeededHighlight { get; set; }

        /// <summary>
        /// Отказиться от применения шаблонов отображения цвета выработки
        /// </summary>
        bool IgnoresColorTemplates { get; set; }

        /// <summary>
        /// Отказиться от использования цвето-высотного слоя
        /// </summary>
        bool IgnoresColorLayer { get; set; }

        /// <summary>
        /// Вертикальна ли выработка
        /// </summary>
        bool IsVertical { get; set; }

        /// <summary>
        /// Отображается ли граница ветви штриховой линией
        /// </summary>
        bool HasDottedBorder { get; set; }

        /// <summary>
        /// Средние воздушные потоки q m^3 /s
        /// </summary>
        double Q { get; set; }

        /// <summary>
        /// Выстроить отметки в ряд между образмуемыми узлами
        /// </summary>
        void AlignElevations();
        
        /// <summary>
        /// Выровнять выработку по вертикали относительно заданного конечного узла
        /// </summary>
        void AlignVertically(IRibEndNode levelingEndNode);
        
        /// <summary>
        /// Цвет подсветки при помощниках проения
        /// </summary>
        HighlightModes AuraColor { get; set; }

         /// <summary>
         /// Text shown as the rib's tooltip.
         /// </summary>
         string ToolTipInfo { get; set; }
    
         /// <summary>
         /// Start date, stored as a string and not as a DateTime, so it must be parsed before any
         /// comparison.
         /// </summary>
         string StartDate { get; set; }

         /// <summary>
         /// End date, stored as a string just like StartDate.
         /// </summary>
         string EndDate { get; set; }

}

    /// <summary>
    /// Интерфейс границы выработки
    /// </summary>
    public interface IRibBorder : ILayerLevelObject, IVisualObject, IPropertyBag, IObjectWithId {

        /// <summary>
        /// Выработка-владелец границы
        /// </summary>
        IRib ParentRib { get; }
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки выработки до того как начнется процесс рендеринга
    /// </summary>
    public interface IRibBorderPreRenderTemplate {
        /// <summary>
        /// Порядок выполнения пре-рендеринга шаблонов
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Прорисовывает выработку и ветви
        /// </summary>
        /// <param name="rib">Прорисовываемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRib rib, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс конечного узла выработки
    /// </summary>
    public interface IRibEndNode: IRibNode, IVisualObject, IPropertyBag, IObjectWithId, 
        ITopLayerLevelObject, ILayerLevelObject, ITextSearchable , IVisualObjectWithIndicators,IObjectWithCustomFields {
        /// <summary>
        /// Display name of the end node. It is separate from Number.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Номер в формате НомерИсполнителя-НомерВнутрипластовогоОбъекта
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Заливка узла
        /// </summary>
        Brush InnerBrush { get; set; }

        /// <summary>
        /// Пересчитать радиус узла
        /// </summary>
        void RecalculateNodeRadius();

        /// <summary>
        /// Связанные с узлом поверхностные выработки
        /// </summary>
        IList<IRib> AdjacentRibs { get; }
        
        /// <summary>
        /// Связан ли узел с заданной выработкой
        /// </summary>
        /// <param name="rib">Выработка</param>
        /// <returns>true если есть связь, иначе false</returns>
        bool IsConnectedTo(IRib rib);

        /// <summary>
        /// Связан ли данный узел выработки с указанным узлом выработки
        /// </summary>
        /// <param name="ribEndNode">Узел выработки</param>
        /// <returns>Если есть связь - true, иначе - false</returns>
        bool IsConnectedTo(IRibEndNode ribEndNode);
        
        /// <summary>
        /// Добавить связанную с узлом выработку
        /// </summary>
        /// <param name="rib">Связанная с узлом выработка</param>
        void AddAdjacentRib(IRib rib);

        /// <summary>
        /// Удалить связанную с узлом выработку
        /// </summary>
        /// <param name="rib">Выработка</param>
        void RemoveAdjacentRib(IRib rib);

        /// <summary>
        /// Нарисовывать атмосферу для элемента
        /// </summary>
        bool HasAtmosphere { get; set; }
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки обводки конечных узлов выработки
    /// </summary>
    public interface IRibEndNodeHighlighterTemplate {
        /// <summary>
        /// Порядок выполнения прорисовки обводки конечных узлов выработки
        /// </summary>
        double PriorityIndex { get; }

        /// <summary>
        /// Прорисовывает конечный узел выработки
        /// </summary>
        /// <param name="ribEndNode">Прорисовываемый в данный момент конечный узел выработки</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }
    
    /// <summary>
    /// Интерфейс индикатора свойств узла выработки
    /// </summary>
    public interface IRibEndNodeIndicator: IObjectIndicator {
        /// <summary>
        /// Будет ли данный индикатор отображен для узла выработки
        /// </summary>
        /// <param name="ribEndNode">Узел выработки</param>
        /// <returns>Будет ли данный индикатор отображен для узла выработки</returns>
        bool IsDisplayed(IRibEndNode ribEndNode);

        /// <summary>
        /// Отображаемое значение индикатора
        /// </summary>
        /// <param name="ribEndNode">Узел выработки</param>
        /// <returns>Отображаемое значение индикатора</returns>
        Object Value(IRibEndNode ribEndNode);
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки конечного узла выработки после того как закончен процесс прорисовки
    /// </summary>
    public interface IRibEndNodePostRenderTemplate {
        /// <summary>
        /// Вычислить и вернуть размеры узла выработки
        /// </summary>
        Size Perimeter();

        /// <summary>
        /// Применим ли данный шаблон для прорисовки
        /// </summary>
        /// <param name="endNode">Проверяемый конечный узел</param>
        /// <returns>true - если шаблон применим, false - в противном случае</returns>
        bool IsApplied(IRibEndNode endNode);

        /// <summary>
        /// Порядок выполнения шаблона
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Прорисовывает конечный узел выработки
        /// </summary>
        /// <param name="ribEndNode">Конечный узел выработки</param>
        /// <param name="ctx">Контекст прорисовки</param>
        void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки конечного узла выработки 
    /// до того как закончен процесс прорисовки
    /// </summary>
    public interface IRibEndNodePreRenderTemplate {
        /// <summary>
        /// Вычислить и вернуть размеры узла выработки
        /// </summary>
        Size Perimeter();

        /// <summary>
        /// Применим ли данный шаблон для прорисовки
        /// </summary>
        /// <param name="endNode">Проверяемый конечный узел</param>
        /// <returns>true - если шаблон применим, false - в противном случае</returns>
        bool IsApplied(IRibEndNode endNode);

        /// <summary>
        /// Порядок выполнения шаблона
        /// </summary>
        double OrderIndex { get; }
        
        /// <summary>
        /// Прорисовывает конечный узел выработки
        /// </summary>
        /// <param name="ribEndNode">Конечный узел выработки</param>
        /// <param name="ctx">Контекст прорисовки</param>
        void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс шаблона подсветки конечных узлов выработки
    /// </summary>
    public interface IRibEndNodeSelectionTemplate {
        /// <summary>
        /// Порядок выполнения шаблона
        /// </summary>
        double PriorityIndex { get; }

        /// <summary>
        /// Прорисовывает конечный узел выработки
        /// </summary>
        /// <param name="ribEndNode">Прорисовываемый в данный момент конечный узел выработки</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }
    
    /// <summary>
    /// Интерфейс шаблона обводки выработки
    /// </summary>
    public interface IRibHighlighterRenderTemplate {
        /// <summary>
        /// Порядок выполнения шаблона
        /// </summary>
        double PriorityIndex { get; }

        /// <summary>
        /// Прорисовывает выработку
        /// </summary>
        /// <param name="rib">Отображаемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRib rib, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс индикатора свойств выработки
    /// </summary>
    public interface IRibIndicator: IObjectIndicator {
        /// <summary>
        /// Будет ли данный индикатор отображен для выработки
        /// </summary>
        /// <param name="rib">Выработка</param>
        /// <returns>Будет ли данный индикатор отображен для выработки</returns>
        bool IsDisplayed(IRib rib);

        /// <summary>
        /// Отображаемое значение индикатора
        /// </summary>
        /// <param name="rib">Выработка</param>
        /// <returns>Отображаемое значение индикатора</returns>
        object Value(IRib rib);
    }

    /// <summary>
    /// Интерфейс внутреннего узла выработки
    /// </summary>
    public interface IRibInnerNode: IRibNode, IVisualObject, IPropertyBag, IObjectWithId , IVisualObjectWithIndicators, IObjectWithCustomFields {
        /// <summary>
        /// Родительская выработка для внутреннего узла выработки
        /// </summary>
        IRib Rib { get; set; }

        /// <summary>
        /// Отрезок выработки, помеченный как FromSegment
        /// </summary>
        IRibSegment FromSegment { get; }

        /// <summary>
        /// Отрезок выработки, помеченный как ToSegment
        /// </summary>
        IRibSegment ToSegment { get; }

        /// <summary>
        /// Установить высотную отметку внутреннего узла в альтитуду, проведенную через него
        /// </summary>
        void AlignElevation();
    }

    /// <summary>
    /// Интерфейс индикатора свойств внутреннего узла выработки
    /// </summary>
    public interface IRibInnerNodeIndicator: IObjectIndicator {
        /// <summary>
        /// Будет ли данный индикатор отображен для внутреннего узла выработки
        /// </summary>
        /// <param name="ribInnerNode">Внутренний узел выработки</param>
        /// <returns>Будет ли данный индикатор отображен для внутреннего узла выработки</returns>
        bool IsDisplayed(IRibInnerNode ribInnerNode);

        /// <summary>
        /// Отображаемое значение индикатора
        /// </summary>
        /// <param name="ribInnerNode">Внутренний узел выработки</param>
        /// <returns>Отображаемое значение индикатора</returns>
        object Value(IRibInnerNode ribInnerNode);
    }

    /// <summary>
    /// Интерфейс рудничного поверхностного объекта
    /// </summary>
    public interface IRibItem: ILayerLevelObject, IVisualObject, IPropertyBag, 
        IObjectWithId, IDirectedVisualObject, ITextSearchable, IVisualObjectWithIndicators,IObjectWithCustomFields, IObjectWithVentModeFields {
        /// <summary>
        /// Выработка-владелец узла ribItem
        /// </summary>
        IRib Rib { get; }

        /// <summary>
        /// Отрезок выработки, подписи к которой принадлежит данный узел
        /// </summary>
        IRibSegment RibSegment { get; set; }

        /// <summary>
        /// Шаблон рудничного поверхностного объекта
        /// </summary>
        IRibItemTemplate Template { get; }

        /// <summary>
        /// Код рудничного поверхностного объекта
        /// </summary>
        int ItemCode { get; set; }

        /// <summary>
        /// Описание рудничного поверхностного объекта
        /// поля параметры, Вентиляционный режим проекта
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Заметки для выработки
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Цвет описания рудничного поверхностного объекта
        /// </summary>
        Color DescriptionColor { get; set; }

        /// <summary>
        /// Угол поворота
        /// </summary>
        double RotationAngle { get; }
        
        /// <summary>
        /// Смещение вдоль отрезка выработки
        /// </summary>
        double RibSegmentOffset { get; set; }

        /// <summary>
        /// Относительное смещение вдоль отрезка выработки
        /// </summary>
        double RibSegmentRelativeOffset { get; set; }

        /// <summary>
        /// Координаты подписи
        /// </summary>
        Point Location { get; }

        /// <summary>
        /// Изменить координаты рудничного поверхностного объекта
        /// </summary>
        /// <param name="NewPoint">Новые координаты</param>
        void ChangeLocation(System.Windows.Point NewPoint);
        
        /// <summary>
        /// Найти величину смещения
        /// </summary>
        /// <returns>Величину смещения</returns>
        double RelativeOffset();

        /// <summary>
        /// Перевернут ли элемент вместе с привязанной выработкой
        /// </summary>
        bool IsReversed { get; set; }

        /// <summary>
        /// Масштаб элемента
        /// </summary>
        double Scale { get; set; }

        /// <summary>
        /// Прозрачность
        /// </summary>
        double ItemOpacity { get; set; }

        /// <summary>
        /// Перезагрузить шаблон выработки
        /// </summary>
        void RefreshTemplate();
        /// <summary>
        /// Called before the object is persisted. Any state it prepares should be ready before the
        /// save reads the object.
        /// </summary>
        void PrepareSave();
        /// <summary>
        /// The bounding rectangle of this item. It is separate from the template's Perimeter, so it
        /// can reflect per-item values such as Scale or RotationAngle.
        /// </summary>
        Rect Perimeter();

        /// <summary>
        /// Режим размещения объекта
        /// </summary>
        RibItemLocationModes LocationMode { get; }

        /// <summary>
        /// Свободные координаты объекта
        /// </summary>
        Nullable<Point> FloatingLocation { get; set; }

        /// <summary>
        /// Необходимо ли выделить стрелку
        /// </summary>
        bool RefLineIsSelected { get; set; }

        /// <summary>
        /// Найти координаты точки ведения объекта
        /// </summary>
        void CalculateRefMarkLocation();

        /// <summary>
        /// Найти координаты графического описания объекта на выработке
        /// </summary>
        /// <returns>Координаты графического описания объекта на выработке</returns>
        Point CalculateLocationOnRib();

        /// <summary>
        /// Найти свободные координаты объекта
        /// </summary>
        /// <returns>Свободные координаты объекта</returns>
        Point CalculateFloatingLocation();

        /// <summary>
        /// Пересчитать координаты объекта
        /// </summary>
        void RecalculateLocation();
        
        /// <summary>
        /// Радиус выделения
        /// </summary>
        double SelectionAuraRadius();

        /// <summary>
        /// Цвет подсветки при помощниках проения
        /// </summary>
        HighlightModes AuraColor { get; set; }

        /// <summary>
        /// Text shown as the item's tooltip.
        /// </summary>
        string ToolTipInfo { get; set; }

        /// <summary>
        /// Start date, stored as a string, so it must be parsed before any comparison.
        /// </summary>
        string StartDate { get; set; }

        /// <summary>
        /// End date, stored as a string just like StartDate.
        /// </summary>
        string EndDate { get; set; }

    }

    /// <summary>
    /// Интерфейс сервиса отображаемых имен выработок
    /// </summary>
    public interface IRibItemDisplayNameService {
        /// <summary>
        /// Вернуть отображаемое имя
        /// </summary>
        /// <param name="ribItemCode">Код шаблона</param>
        /// <returns>Отображаемое имя</returns>
        string DisplayName(int ribItemCode);

        /// <summary>
        /// Установить имя выработки
        /// </summary>
        /// <param name="ribItemCode">Код выработки</param>
        /// <param name="ribItemDisplayName">Новое отображаемое имя выработки</param>
        void SetRibItemDisplayName(int ribItemCode, string ribItemDisplayName);
        /// <summary>
        /// Вернуть имя и признак отключенности шаблонов RibItemTemplate
        /// </summary>
        /// <returns>
        /// Имена шаблонов и признак отключенности 
        /// </returns>
        Dictionary<int, RibItemTemplateSettings> GetRibItemTemplateSettings();

        /// <summary>
        /// Есть ли запись об отключенном выработочном объекте в конфигурационном файле
        /// </summary>
        /// <param name="ribItemCode">Код шаблона</param>
        /// <returns>Есть ли запись об отключенности</returns>
        bool IsExistsDisabled(int ribItemCode);

        /// <summary>
        /// Отключен ли выработочный объект
        /// </summary>
        /// <param name="ribItemCode">Код шаблона</param>
        /// <returns>Отключен ли объект</returns>
        bool IsDisabled(int ribItemCode);

        /// <summary>
        /// Установить отключенность выработочного объекта
        /// </summary>
        /// <param name="ribItemCode">Код шаблона</param>
        /// <param name="isDisabled">Признак отключеннности</param>
        void SetRibItemIsDisabled(int ribItemCode, bool isDisabled);
        /// <summary>
        /// Установить отключенность выработочного объекта
        /// </summary>
        /// <param name="ribItemCode">Код шаблона</param>
        /// <param name="isDisabled">Признак отключеннности</param>
        /// <param name="name">Имя в СВ</param>
        void SetRibItemSettings(int ribItemCode, string name, bool isDisabled);
        /// <summary>
        /// Сбросить имена и признак отключенности RibItem (загрузить настройки по умолчанию)
        /// </summary>
        void ResetRibItems();
    }

    /// <summary>
    /// Интерфейс индикатора свойств рудничного поверхностного объекта
    /// </summary>
    public interface IRibItemIndicator: IObjectIndicator {

        /// <summary>
        /// Является ли индикатор применимым для данного рудничного поверхностного объекта
        /// </summary>
        /// <param name="ribItem">Рудничный поверхностный объект</param>
        /// <returns>Является ли индикатор применимым для данного рудничного поверхностного объекта</returns>
        bool IsDisplayed(IRibItem ribItem);

        /// <summary>
        /// Является ли индикатор применимым для данного рудничного поверхностного объекта
        /// </summary>
        /// <param name="ribItem">Рудничный поверхностный объект</param>
        /// <returns>Является ли индикатор применимым для данного рудничного поверхностного объекта</returns>
        bool IsApplicable(IRibItem ribItem);

        /// <summary>
        /// Отображаемое значение индикатора
        /// </summary>
        /// <param name="ribItem">Рудничный поверхностный объект</param>
        /// <returns>Отображаемое значение индикатора</returns>
        Object Value(IRibItem ribItem);
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки графического объекта выработки до того как начнется процесс рендеринга
    /// </summary>
    public interface IRibItemPreRenderTemplate {
        /// <summary>
        /// Выполнит пре-рендеринг шаблона
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Прорисовывает рудничный поверхностный объект
        /// </summary>
        /// <param name="ribItem">Прорисовываемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRibItem ribItem, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс шаблона рудничного поверхностного объекта
    /// </summary>
    public interface IRibItemTemplate {
        /// <summary>
        /// Выработочный объект, к которому принадлежит шаблон
        /// </summary>
        IRibItem RibItem { get; set; }

        /// <summary>
        /// Код шаблона
        /// </summary>
        int Code { get; }

        /// <summary>
        /// Вес элемента при сортировке отображения
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Основное имя шаблона объекта
        /// </summary>
        String DisplayName { get; }

        /// <summary>
        /// Отключен ли элемент по умолчанию
        /// </summary>
        Boolean IsDisabledByDefault { get; }

        /// <summary>
        /// Является ли элемент отключенным
        /// </summary>
        Boolean IsDisabled { get; }

        /// <summary>
        /// Должен ли выработочный объект рисоваться
        /// </summary>
        bool ObjectIsHidden { get; set; }
        /// <summary>
        /// Должен ли выработочный объект рисоваться в режиме ГОСТ2
        /// </summary>
        bool GOST { get; }

        /// <summary>
        /// Смещение области выделения от вертикального крайнего левого пикселя к горизонтальному крайнему левому пикселю
        /// </summary>
        /// <returns>Смещение области выделения</returns>
        Point SelectionAreaOffset();

        /// <summary>
        /// Дефолтное отображаемое имя шаблона выработочного объекта
        /// </summary>
        String OriginalDisplayName { get; }

        /// <summary>
        /// Имя категории, в которой находится объект в TreeView-меню
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Режим создания, который следует использовать при добавлении данного выработочного объекта
        /// </summary>
        Nullable<Guid> CreationModeId { get; }


        /// <summary>
        /// Значок выработочного объекта
        /// </summary>
        ImageSource IconSource { get; }

        /// <summary>
        /// Вернуть описывающий объект прямоугольник
        /// </summary>
        /// <returns>Описывающий объект прямоугольник</returns>
        Rect Perimeter();

        /// <summary>
        /// Включено ли заданное свойство для графического объекта
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>Включено или нет свойство</returns>
        bool HasPropertyEnabled(string propertyName);

        /// <summary>
        /// Масштаб
        /// </summary>
        double Scale { get; }

        /// <summary>
        /// Отображается ли объект на схеме в данный момент
        /// </summary>
        bool IsVisible { get;  }

        /// <summary>
        /// Устанавливается ли признак необходимости проверять свойства для перемычек при выполнении команды 
        /// ChangeRibProperties
        /// </summary>
        bool CheckRibProperties { set; get; }

        /// <summary>
        /// Капитальные затраты на установку выработочного объекта
        /// </summary>
        Nullable<double> CapitalCosts { get; }

        /// <summary>
        /// Затраты на содержание выработочного объекта
        /// </summary>
        Nullable<double> OperatingCosts { get; }

        /// <summary>
        /// Можно ли выставить на схеме выработочный объект
        /// </summary>
        /// <param name="showReason">Заполнить ли причину, почему объект выставить нельзя</param>
        /// <returns>Можно ли добавить объект на схему</returns>
        bool CanAdd(bool showReason = false);

        /// <summary>
        /// Отрисовка графического объекта
        /// </summary>
        /// <param name="ctx">Поверхность визуализации</param>
        void OnRender(DrawingContext ctx);
        
        /// <summary>
        /// Сделать полную копию шаблона
        /// </summary>
        /// <returns>Копию шаблона</returns>
        IRibItemTemplate Copy();

        /// <summary>
        /// Shortcuts the template registers by default. An empty sequence means the template offers
        /// none.
        /// </summary>
        IEnumerable<KeyboardShortcut> DefaultShortcuts();

        /// <summary>
        /// Looks up a template value by property name and returns it as object, so callers must
        /// cast. The companion check for an enabled property is HasPropertyEnabled.
        /// </summary>
        object Value(string propertyName);
    }
    
    /// <summary>
    /// Интерфейс сервиса шаблонов рудничных поверхностных объектов
    /// </summary>
    public interface IRibItemTemplateService: INotifyPropertyChanged {
        /// <summary>
        /// Шаблоны рудничных поверхностных объектов
        /// </summary>
        IEnumerable<IRibItemTemplate> Templates { get; }

        /// <summary>
        /// Найти шаблон с найденным кодом
        /// </summary>
        /// <param name="templateCode">Код шаблона</param>
        /// <returns>Найденный шаблон рудничного поверхностного объекта</returns>
        IRibItemTemplate Template(int templateCode);

        /// <summary>
        /// Перезагрузить информацию о шаблонах
        /// </summary>
        void Refresh();
    }

    /// <summary>
    /// Интерфейс обработчика слияния выработок
    /// </summary>
    public interface IRibMergeHandler {
        
        /// <summary>
        /// Выполнить объединение выработок
        /// </summary>
        /// <param name="containerRib">Выработка-контейнер, в которую следует внедрить содержимое закрываемой выработки</param>
        /// <param name="deletedRib">Закрываемая выработка</param>
        void Merge(IRib containerRib, IRib deletedRib);

        /// <summary>
        /// Восстановить связь документов между выработками
        /// </summary>
        void Restore();

        /// <summary>
        /// Создать новый объект обработки слияния выработок
        /// </summary>
        /// <returns>Созданный объект слияния выработок</returns>
        IRibMergeHandler CreateNew();
    }

    /// <summary>
    /// Интерфейс алгоритма рекомендаций для слияния выработок
    /// </summary>
    public interface IRibNetOptimizationRibSelector {
        /// <summary>
        /// Отображаемое имя
        /// </summary>
        string DisplayName { get; }
        
        /// <summary>
        /// Порядок отображения
        /// </summary>
        double OrderIndex { get; }
        
        /// <summary>
        /// Можно ли предлагать присоединить attachedRib к mainRib
        /// </summary>
        /// <param name="mainRib">Первая выработка</param>
        /// <param name="attachedRib">Вторая выработка</param>
        /// <returns>Результат рекомендации</returns>
        bool RibsCanBeMerged(IRib mainRib, IRib attachedRib);
    }

    /// <summary>
    /// Интерфейс узла выработки (внутреннего или конечного)
    /// </summary>
    public interface IRibNode: IVisualObject, IPropertyBag, IObjectWithId {
        /// <summary>
        /// Координаты узла
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// Высотная отметка
        /// </summary>
        double Elevation { get; set; }

        /// <summary>
        /// Радиус узла
        /// </summary>
        double Radius { get; }
        
        /// <summary>
        /// Все связанные с узлом отрезки выработки
        /// </summary>
        IEnumerable<IRibSegment> CombinedSegments { get; }
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки выработки после того как закончен процесс прорисовки
    /// </summary>
    public interface IRibPostRenderTemplate {
        /// <summary>
        /// Выполнит пост-рендеринг шаблона
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Прорисовывает выработку и ветви
        /// </summary>
        /// <param name="rib">Прорисовываемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRib rib, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс шаблона прорисовки выработки до того как начнется процесс рендеринга
    /// </summary>
    public interface IRibPreRenderTemplate {
        /// <summary>
        /// Выполнит пре-рендеринг шаблона
        /// </summary>
        double OrderIndex { get; }

        /// <summary>
        /// Прорисовывает выработку и ветви
        /// </summary>
        /// <param name="rib">Прорисовываемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRib rib, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс обработчика разворота выработок
    /// </summary>
    public interface IRibReverseHandler {
        
        /// <summary>
        /// Выполняет разворот переданной выработки
        /// </summary>
        /// <param name="rib">Разворачиваемая на 180 градусов выработка</param>
        void Reverse(IRib rib);
    }

    /// <summary>
    /// Интерфейс отрезка выработки
    /// </summary>
    public interface IRibSegment: IPropertyBag {
        /// <summary>
        /// Выработка-владелец отрезка выработки
        /// </summary>
        IRib Rib { get; }

        /// <summary>
        /// Узел выработки, помеченный как FromNode
        /// </summary>
        IRibNode FromNode { get; set; }

        /// <summary>
        /// Узел выработки, помеченный как ToNode
        /// </summary>
        IRibNode ToNode { get; set; }

        /// <summary>
        /// Средняя точка отрезка выработки
        /// </summary>
        Point MiddlePoint { get; }

        /// <summary>
        /// Длина отрезка выработки
        /// </summary>
        double Length { get; }

        /// <summary>
        /// Уклон
        /// </summary>
        double Dip { get; }

        /// <summary>
        /// Угол поворота
        /// </summary>
        double RotationAngle { get; }

        /// <summary>
        /// Индекс отрезка выработки
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Первый ли это отрезок
        /// </summary>
        bool IsFirst { get; }

        /// <summary>
        /// Последний ли это отрезок
        /// </summary>
        bool IsLast { get; }

        /// <summary>
        /// Следующий за данным отрезок выработки
        /// </summary>
        IRibSegment NextSegment();

        /// <summary>
        /// Предыдущий отрезок выработки
        /// </summary>
        IRibSegment PreviousSegment();

        /// <summary>
        /// Имеется ли разрыв выработки
        /// </summary>
        bool IsRuptured { get; }

        /// <summary>
        /// Поверхностные объекты, привязанные к отрезку выработки
        /// </summary>
        IList<IRibItem> Items { get; }

        /// <summary>
        /// Точки ведения, привязанные к отрезку выработки
        /// </summary>
        IList<INodeRefMark> NodeRefMarks { get; }

        /// <summary>
        /// Добавить к выработке дочерний графический узел
        /// добавляется в указанный отрезок выработки
        /// </summary>
        /// <param name="ribItem">Добавляемый графический узел</param>
        /// <param name="addToLayerLevel">Добавлять ли к апрорному слою уровней</param>
        void AddItem(IRibItem ribItem, bool addToLayerLevel = true);

        /// <summary>
        /// Удалить у выработки дочерний графический узел
        /// </summary>
        /// <param name="ribItem">Удаляемый графический узел</param>
        /// <param name="removeFromLayerLevel">Удалять ли из слоя уровней</param>
        void RemoveItem(IRibItem ribItem, bool removeFromLayerLevel = true);

        /// <summary>
        /// Добавить к выработке точку ведения
        /// добавляется в указанный отрезок выработки
        /// </summary>
        /// <param name="refMark">Добавляемая точка ведения</param>
        void AddNodeRefMark(INodeRefMark refMark);

        /// <summary>
        /// Удалить у выработки точку ведения
        /// </summary>
        /// <param name="refMark">Удаляемая точка ведения</param>
        void RemoveNodeRefMark(INodeRefMark refMark);

        /// <summary>
        /// Вернуть нормированное направление для отрезка выработки
        /// </summary>
        /// <returns>Нормированное направление для отрезка выработки</returns>
        Vector NormalizedDirection();

        /// <summary>
        /// Найти реальную длину отрезка выработки в отображаемых единицах измерении
        /// </summary>
        /// <returns>Реальная длина отрезка выработки в отображаемых единицах измерении</returns>
        double RealLength();

        /// <summary>
        /// Найти реальную длину отрезка выработки
        /// </summary>
        /// <returns>Реальная длина выработки</returns>
        double SchemaLength();

        /// <summary>
        /// Найти длину отрезка выработки в проекции NE
        /// </summary>
        /// <returns>Длина отрезка выработки в проекции NE</returns>
        double NorthEastLength();

        /// <summary>
        /// Реальная длина отрезка выработки, масштабированная в соответствии с текущим масштабом схемы
        /// </summary>
        /// <returns>Масштабированная длина отрезка выработки</returns>
        double ScreenLength();

        /// <summary>
        /// Найти азимут отрезка выработки
        /// </summary>
        /// <returns>Азимут</returns>
        double Azimuth();

        /// <summary>
        /// Найти ближайшую к координатам точку отрезка выработки
        /// </summary>
        /// <param name="location">Точка</param>
        /// <returns>Ближайшая координата графика выработки к точке location</returns>
        Point ClosestPoint(System.Windows.Point location);
    }

    /// <summary>
    /// Интерфейс шаблона подсветки выработки
    /// </summary>
    public interface IRibSelectionRenderTemplate {
        /// <summary>
        /// Порядок выполнения шаблона
        /// </summary>
        double PriorityIndex { get; }

        /// <summary>
        /// Прорисовывает выработку
        /// </summary>
        /// <param name="rib">Отображаемая выработка</param>
        /// <param name="ctx">Контекст рисования</param>
        void Render(IRib rib, DrawingContext ctx);
    }

    /// <summary>
    /// Интерфейс обработчика разделения выработок
    /// </summary>
    public interface IRibSplitHandler {
        /// <summary>
        /// Выполнить разделение выработок
        /// </summary>
        /// <param name="oldRib">Разделяемая выработка</param>
        /// <param name="newRib">Добавляемая выработка-сгусток</param>
        void Split(IRib oldRib, IRib newRib);

        /// <summary>
        /// Восстановить связь документов между выработками
        /// </summary>
        void Restore();

        /// <summary>
        /// Создать новый объект обработки разделения выработок
        /// </summary>
        /// <returns>Созданный объект разделения выработок</returns>
        IRibSplitHandler CreateNew();
    }
    /// <summary>
    /// Интерфейс вкладки ленты инструментов
    /// </summary>
    public interface IRibbonTab {
        /// <summary>
        /// Identifies the tab. Tabs can be told apart by this Id.
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Sort weight used to place the tab among the others.
        /// </summary>
        double OrderIndex { get; }
        /// <summary>
        /// The element loaded into the ribbon for this tab.
        /// </summary>
        FrameworkElement UI { get; }
    }

    /// <summary>
    /// Интерфейс для обработчика сохранения документа
    /// </summary>
    public interface ISaveHandler {
        /// <summary>
        /// Receives the IDataProvider used for the save. Handlers write through that provider
        /// rather than choosing their own target.
        /// </summary>
        void Save(IDataProvider dataProvider);
    }
}
