/*
 * A per-section value with a column header: it formats and colours a MineSection's value,
 * recalculates it with an optional token, and lists recalculation event ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionIndicator
    {
        Guid Id { get;  }

        string DisplayName { get;  }

        string ColumnHeader { get;  }

        double OrderIndex { get;  }

        bool IsApplicable { get; }

        string ValueStr(MineSection mineSection);

        Color Foreground(MineSection mineSection);

        double Recalculate(MineSection mineSection, Guid? tokenId = null);

        IEnumerable<Guid> RecalculationEventIds { get;  }
    }
}
