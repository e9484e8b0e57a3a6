using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Шаблон дополнительных параметров забутки пробок
	/// </summary>
	class SealWallTemplate
	{
		/// <param name="displayName">Отображаемое имя</param>
		/// <param name="wallType">Тип забутки</param>
		/// <param name="deltaP">Допустимое перепад давления на тампонаж, Па</param>
		/// <param name="q">Расход нагнетаемого цементного раствора, м3/м2</param>
		/// <exception cref="ArgumentNullException"><paramref name="displayName"/> is <see langword="null"/></exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="deltaP"/> less than or equal to zero</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="q"/> less than or equal to zero</exception>
		public SealWallTemplate(string displayName, SealWallTypes wallType, double deltaP, double q)
		{
			// The template is immutable after construction, so these checks are the only place the
			// rules are enforced: the name must be non-null, and both the pressure drop and the
			// grout consumption must be strictly positive, so zero is rejected as well.
			if (displayName == null) throw new ArgumentNullException(nameof(displayName));
			if (deltaP <= 0.0) throw new ArgumentOutOfRangeException(nameof(deltaP));
			if (q <= 0.0) throw new ArgumentOutOfRangeException(nameof(q));

			DisplayName = displayName;
			WallType = wallType;
			DeltaP = deltaP;
			Q = q;
		}

		/// <summary>
		/// The setters are private, so the values checked by the constructor cannot change later.
		/// </summary>
		public string DisplayName { get; private set; }
		public SealWallTypes WallType { get; private set; }
		public double DeltaP { get; private set; }
		public double Q { get; private set; }
	} // SealWallTemplate
} // BRASAREX.AirRequirements
