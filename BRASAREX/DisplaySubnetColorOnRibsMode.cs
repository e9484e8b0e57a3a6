/*
 * Defines a display mode that fills airways with one color per isolated subnet. It also holds the
 * routine that assigns subnet indices, which the border variant calls as well. Activation writes a
 * "Schema.SubnetIndex" value onto each scene rib, and a scene reload disables the mode so stale
 * indices are not shown. The mode cannot be enabled on startup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Окраска внутренности выработок в цвет той подсети, к которой они относятся.
	/// </summary>
	internal class DisplaySubnetColorOnRibsMode : AirwaysDisplayMode
	{
		public DisplaySubnetColorOnRibsMode()
		{
			OnActivation += (o, e) =>
			{
				SetRibSubnetsIndices();
			};

            IoC.Scene.SceneReloaded += (o, e) =>
            {
                IoC.Scene.DisableDisplayMode(ModeId);
            };
		}

        /// <summary>
        /// Builds the airflow network with BuildNet(false, null), splits it into fully connected
        /// subnets, and stores each subnet's position in the list on every rib it contains. For
        /// example, with three subnets, the ribs of the first get 0, those of the second get 1, and
        /// those of the third get 2. The numbering follows the order in which FullyConnectedSubnets
        /// enumerates the subnets.
        /// </summary>
        internal static void SetRibSubnetsIndices()
        {
            var net = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>(false, null);

            var subnets = net.FullyConnectedSubnets().ToList();
            
            for (var i = 0; i < subnets.Count; ++i)
            {
                var irib = subnets[i].Ribs.ToList();
                
                for (var j = 0; j < irib.Count; ++j)
                {
                    var rib = irib[j];
                    // A network rib is looked up in the scene by its Id. Ribs that the scene does
                    // not return are skipped without an error.
                    var r = IoC.Scene.Rib(rib.Id);
                    if (r != null)
                    {
                        // The value is stored under a string key on the scene rib, so any reader
                        // must use exactly this key.
                        r["Schema.SubnetIndex"] = i;
                    }
                }
            }
        }
		
        public override Guid Id { get { return ModeId; } }
		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Subnet's color inside";
				}
				else
				{
					return @"Цвет подсети внутри";
				}
			}
		}
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Paints each isolated subnet of airways in a different color.";
				}
				else
				{
					return @"Внутренняя закраска выработок в цвет той подсети, к которой они относятся.";
				}
			}
		}
		public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
		public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
		public override bool CanBeEnabledOnStartup { get { return false; } }
		public override bool IsForIndicator { get { return false; } }

		public static readonly Guid ModeId = new Guid("c013ec86-4e33-4afb-afe9-997f6c3d2830");

		/// <summary>
		/// This token has the same value as the one in DisplaySubnetColorOnRibBordersMode.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");
    }
}
