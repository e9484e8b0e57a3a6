using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Marks every airway NonVentilated, collects start airways where flow leaves polluted work
    /// areas, then spreads Ventilated along the flow, either unconditionally or weighed against the
    /// configured percentage.
    /// </summary>
    internal class SetAirflowTypesTask
    {
        private static SetAirflowTypesTask _default;
        private readonly HashSet<IRib> _startRibs = new HashSet<IRib>();
        /// <summary>
        /// Ids of every airway inside a polluted work area; it is cleared and refilled on each run,
        /// so only the current work areas count as ventilated inflow in weighing.
        /// </summary>
        private readonly List<Guid> _usedStartRibs = new List<Guid>();
        /// <summary>
        /// Airways already weighed in the current run; FindNextRibs with a current airway skips
        /// these so the weighted walk cannot loop around a cycle.
        /// </summary>
        private List<Guid> _checkedRibs = new List<Guid>();
        
        private void SetDefaultAirflowType()
        {
            List<IRib> ribs  = IoC.Scene.Ribs().ToList();

            //Шахта поделена на частично проветриваемые и непроветриваемые рабочие зоны

            // Сначала устанавливаем всем ветвям состояние "непроветриваемые"
            for (int i = 0; i < ribs.Count; i++)
                RibProperties.SetAirflowType(ribs[i], AirflowTypes.Used);
        }

        private void PopulateWorkAreaRibs()
        {
            bool UseVisible = AirflowCalculationProperties.Default.UseVisibleRibsOnly;

            _startRibs.Clear();
            _usedStartRibs.Clear();

            var workAreas = IoC.MineSections.Sections.Where(s => MineSectionProperties.AirPollution(s)).ToList();
            for (int i = 0; i < workAreas.Count; i++)
            {
                var workArea = workAreas[i];
                IList<IRib> ribs = workArea.Ribs();

                _usedStartRibs.AddRange(ribs.Select(s => s.Id));

                for (int j = 0; j < ribs.Count; j++)
                {
                    IRib currentRib = ribs[j];
                    if (UseVisible && !currentRib.IsVisible)
                        continue;

                    IRibEndNode currentEndNode = null;

                    // The sign of TgdQ gives the flow direction relative to FromNode→ToNode; zero
                    // means no flow, so the airway feeds nothing and is skipped.
                    double tgdq = RibProperties.TgdQ(currentRib);
                    if (tgdq > 0)
                        currentEndNode = currentRib.ToNode;
                    else if (tgdq < 0)
                        currentEndNode = currentRib.FromNode;

                    if (currentEndNode == null)
                        continue;

                    // Only airways outside the same work area can be start airways, so flow
                    // circulating inside an area never seeds the walk.
                    List<IRib> adjacentRibs = currentEndNode.AdjacentRibs.Where(r => !workArea.ContainsRib(r.Id)).ToList();

                    for (int k = 0; k < adjacentRibs.Count; k++)
                    {
                        var adjRib = adjacentRibs[k];

                        double adjTgdq = RibProperties.TgdQ(adjRib);
                        // The airway receives air from this node: it starts here with positive
                        // flow or ends here with negative flow.
                        if (adjRib.FromNode == currentEndNode && adjTgdq > 0 ||
                            adjRib.ToNode == currentEndNode && adjTgdq < 0)
                        {
                            // The set already rejects duplicates; an airway fed by several work
                            // areas is enqueued once.
                            if (!_startRibs.Contains(adjRib))
                                _startRibs.Add(adjRib);
                        }
                    }
                }
            }
        }
        
        private void SetAirflowTypeForRibs()
        {
            AirOptions options = AirOptions.Default;
            if (!options.AirFlowTypeConsideration)
                return;

            _checkedRibs = new List<Guid>();

            double percentValue = options.AirFlowTypeConsiderationValue; //  Процент проветривания, настроенный в настройках
            bool UseVisible = AirflowCalculationProperties.Default.UseVisibleRibsOnly;

            // Создаем очередь, которая будет содержать в себе ветви, от которых далее будет произведено распространение
            Queue<IRib> nextRibs = new Queue<IRib>();

            // Заносим в очередь все найденные ветви
            var startRibs = _startRibs.ToList();
            for (int i = 0; i < startRibs.Count; i++)
                nextRibs.Enqueue(startRibs[i]);

            // Пока очередь содержит хоть одну ветвь
            while (nextRibs.Count > 0)
            {
                // Берем первую ветвь из очереди
                IRib currentRib = nextRibs.Dequeue();

                // Hidden airways are dropped without propagating past them, so airways reachable
                // only through them stay NonVentilated.
                if (UseVisible && !currentRib.IsVisible)
                    continue;

                // Проверяем, что ветвь не является физической перемычкой и она раннее не проветривалась
                if (RibProperties.AirflowConversion(currentRib) != AirflowConversions.ToUsed &&
                    RibProperties.AirflowType(currentRib) != AirflowTypes.Fresh)
                {
                    // Заносим ветвь в коллекцию проверенных
                    if (!_checkedRibs.Contains(currentRib.Id))
                        _checkedRibs.Add(currentRib.Id);

                    // Получаем преобразованный расход 
                    double convertedConsumption = RibProperties.TgdQ(currentRib);

                    // Получаем ветви, которые будут находиться до этой ветви
                    List<IRib> previousRibs = new List<IRib>();
                    // Inflow is collected at the upstream node: FromNode for positive flow, ToNode
                    // for negative; zero flow leaves the list empty.
                    if (convertedConsumption > 0)
                        previousRibs = FindPreviousRibs(currentRib.FromNode, currentRib).ToList();
                    else if (convertedConsumption < 0)
                        previousRibs = FindPreviousRibs(currentRib.ToNode, currentRib).ToList();

                    // Получаем суммарный расход с непроветриваемых и проветриваемых ветвей
                    double Qnon = previousRibs.Where(item => RibProperties.AirflowType(item) == AirflowTypes.Used && !_usedStartRibs.Contains(item.Id)).Sum(s => Math.Abs(RibProperties.TgdQ(s)));
                    // Work area airways count as ventilated inflow even though the reset marked
                    // them NonVentilated, so flow coming straight from a polluted area drives the
                    // share.
                    double Qven = previousRibs.Where(item => RibProperties.AirflowType(item) == AirflowTypes.Fresh || _usedStartRibs.Contains(item.Id)).Sum(s => Math.Abs(RibProperties.TgdQ(s)));

                    // Если присутствуют только непроветриваемые ветви, то устанавливаем непроветриваемый тип проветривания 
                    if (Qnon > 0 && Math.Abs(Qven) >= 0 && Math.Abs(Qven) < 0.001)
                        RibProperties.SetAirflowType(currentRib, AirflowTypes.Used);
                    // Если присутствуют только проветриваемые ветви, то устанавливаем проветриваемый тип проветривания 
                    else if (Qven > 0 && Math.Abs(Qnon) >= 0 && Math.Abs(Qnon) < 0.001)
                        RibProperties.SetAirflowType(currentRib, AirflowTypes.Fresh);
                    else
                    {
                        // Получаем процент проветриваемости
                        double percent = Qven / Qnon * 100;
                        // With no inflow at all both sums are 0 and 0/0 gives NaN; the type is
                        // then left unchanged. Example: Qven 30, Qnon 60 gives 50 %, ventilated
                        // only if the setting is at most 50.
                        if (!double.IsNaN(percent))
                        {
                            RibProperties.SetAirflowType(//  1) Если процент проветриваемости больше либо равен проценту проветривания, настроенному в настройках
                                                         //  то тип проветривания - проветриваемый 
                                                         //  2) В противном случае - непроветриваемый тип проветривания
                                currentRib, percent >= percentValue ? AirflowTypes.Fresh : AirflowTypes.Used);
                        }
                    }


                    // Propagation goes on even when the airway was just set NonVentilated, so all
                    // downstream airways are weighed against the current marks.
                    IRibEndNode nextEndNode = null;
                    //  Смотрим по направлению преобразованного расхода, как идет движение воздушной волны
                    //  Если в нашу ветвь заходит воздух, то продолжаем распространяться до конечного узла,
                    //  Если из нашей ветви уходит воздух, то продолжаем распространяться с исходного узла
                    if (convertedConsumption > 0)
                        nextEndNode = currentRib.ToNode;
                    else if (convertedConsumption < 0)
                        nextEndNode = currentRib.FromNode;

                    if (nextEndNode != null)
                        FindNextRibs(currentRib, nextEndNode, nextRibs);
                }
            }
        }

        private void FindRibsWithUsedAirflow()
        {
            bool UseVisible = AirflowCalculationProperties.Default.UseVisibleRibsOnly;

            // Создаем очередь, которая будет содержать в себе ветви, от которых далее будет произведено распространение
            Queue<IRib> nextRibs = new Queue<IRib>();

            // Заносим в очередь все найденные ветви
            var startRibs = _startRibs.ToList();
            for (int i = 0; i < startRibs.Count; i++)
                nextRibs.Enqueue(startRibs[i]);

            // Пока очередь содержит хоть одну ветвь
            while (nextRibs.Count > 0)
            {
                // Берем первую ветвь из очереди
                IRib currentRib = nextRibs.Dequeue();

                if (UseVisible && !currentRib.IsVisible)
                    continue;

                // Physical locks stop the spread; an airway already Ventilated was handled before,
                // which ends the walk on cycles without a visited list.
                if (RibProperties.AirflowType(currentRib) != AirflowTypes.Fresh && RibProperties.AirflowConversion(currentRib) != AirflowConversions.ToUsed)
                {
                    //  Проветриваемой считается любая ветвь
                    RibProperties.SetAirflowType(currentRib, AirflowTypes.Fresh);

                    // Получаем преобразованный расход 
                    double convertedConsumption = RibProperties.TgdQ(currentRib);

                    //  Смотрим по направлению преобразованного расхода, как идет движение воздушной волны
                    //  Если в нашу ветвь заходит воздух, то продолжаем распространяться до конечного узла,
                    //  Если из нашей ветви уходит воздух, то продолжаем распространяться с исходного узла
                    if (convertedConsumption > 0)
                        FindNextRibs(currentRib.ToNode, nextRibs);
                    else if (convertedConsumption < 0)
                        FindNextRibs(currentRib.FromNode, nextRibs);
                }
            }
        }
        
        private void FindNextRibs(IRib currentRib, IRibEndNode endNode, Queue<IRib> ribsToView)
        {
            // Получаем ветви, находящиеся под углом к данной
            foreach (var nextRib in endNode.AdjacentRibs.Where(item => item.Id != currentRib.Id).ToArray())
            {
                // Если ветвь еще не проветривалась
                if (RibProperties.AirflowType(nextRib) != AirflowTypes.Fresh)
                {
                    double ConvQ = RibProperties.TgdQ(nextRib);

                    // Если воздух входит в эту ветвь и она еще не проверена,
                    // то добавляем ее в очередь на просмотр
                    if (nextRib.FromNode == endNode && ConvQ > 0 || //Расход входит в ветвь
                        nextRib.ToNode == endNode && ConvQ < 0)     //Расход входит в ветвь
                    {
                        // An airway may still be enqueued several times from different nodes
                        // before it is weighed; each later dequeue weighs it again with the newer
                        // upstream marks.
                        if (!_checkedRibs.Contains(nextRib.Id))
                            ribsToView.Enqueue(nextRib);
                    }
                }
            }
        }

        /// <summary>
        /// Used by the unweighted walk; it has no visited check because a Ventilated mark alone
        /// stops revisits.
        /// </summary>
        private void FindNextRibs(IRibEndNode endNode, Queue<IRib> ribsToView)
        {
            // Получаем ветви, находящиеся под углом к данной
            var adjacentRibs = endNode.AdjacentRibs.ToList();
            for (int i = 0; i < adjacentRibs.Count; i++)
            {
                var nextRib = adjacentRibs[i];
                // Если ветвь еще не проветривалась
                if (RibProperties.AirflowType(nextRib) != AirflowTypes.Fresh)
                {
                    double ConvQ = RibProperties.TgdQ(nextRib);

                    // Если воздух входит в эту ветвь, то 
                    // добавляем ее в очередь на просмотр
                    if (nextRib.FromNode == endNode && ConvQ > 0 || //Расход входит в ветвь
                        nextRib.ToNode == endNode && ConvQ < 0)     //Расход входит в ветвь
                           ribsToView.Enqueue(nextRib);
                }
            }
        }

        /// <summary>
        /// Находим ветви, которые находятся до текущей ветви, возвращает те, из которых воздух выходит в узел
        /// </summary>
        /// <param name="endNode"></param>
        /// <param name="currentRib"></param>
        /// <returns></returns>
        private IEnumerable<IRib> FindPreviousRibs (IRibEndNode endNode, IRib currentRib)
        {
            List<IRib> ribs = new List<IRib>();

            // Получаем ветви, которые находятся до текущей
            var PreviousRibs = endNode.AdjacentRibs.Where(item => item.Id != currentRib.Id).ToArray();
            for (int i = 0; i < PreviousRibs.Length; i++)
            {
                IRib previousRib = PreviousRibs[i];
                double previousRibConvQ = RibProperties.TgdQ(previousRib);

                //  Исследуем расходы, которые вытекают в наш узел 
                //  с последующим определением на что приходится бОльшая доля: 
                //  на проветриваемые ветви или непроветриваемые
                if (previousRib.FromNode == endNode && previousRibConvQ < 0 || //Расход выходит из ветви
                    previousRib.ToNode == endNode && previousRibConvQ > 0)     //Расход выходит из ветви
                {
                    ribs.Add(previousRib);
                }
            }

            return ribs;
        }
        

        /// <summary>
        /// Field initializer runs once when the type is initialized, so Default always refers to
        /// the same instance and _default is assigned in that same step.
        /// </summary>
        public static SetAirflowTypesTask Default = _default ?? (_default = new SetAirflowTypesTask());

        public void Run()
        {
            AirOptions options = AirOptions.Default;

            // Order matters: the reset must come before propagation, because both walks treat an
            // airway already Ventilated as finished and skip it.
            SetDefaultAirflowType();
            
            PopulateWorkAreaRibs();
            

            // With weighing off, every airway reachable downstream from the start airways becomes
            // Ventilated.
            if (options.AirFlowTypeConsideration)
                SetAirflowTypeForRibs();
            else
                FindRibsWithUsedAirflow();
        }
    }
}
