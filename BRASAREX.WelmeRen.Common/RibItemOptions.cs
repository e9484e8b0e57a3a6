/*
 * Holds per-vertex display settings: the default vertex scale and whether airflow arrows are drawn
 * above workings, kept as invariant-culture strings in the container's IOptions store. Only the
 * Default instance exists. Without a registered store, reads return the built-in defaults and
 * writes are dropped.
 */
using System;
using System.Globalization;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Параметры вершин сети
	/// </summary>
	public class RibItemOptions : IOptions
	{
		#region Поля

		/// <summary>
		///     Параметры вершин сети со значениями по умолчанию
		/// </summary>
		public static readonly RibItemOptions Default = new RibItemOptions();

		#endregion

		#region Конструкторы

		private RibItemOptions()
		{
		}

		#endregion

		#region Реализация интерфейса IOptions

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				return options.LoadOption(optionName);
			}

			return null;
		}

		/// <inheritdoc />
		public void SetOption(String optionName, String optionValue)
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.SetOption(optionName, optionValue);
			}
		}

		/// <inheritdoc />
		public void Save()
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.Save();
			}
		}

		#endregion

		#region Свойства

		#region Масштаб

		/// <summary>
		///     Масштаб вершины по умолчанию
		/// </summary>
		public Double DefaultScale
		{
			// Not cached: every read parses the stored text again, defaulting to 0.5 when nothing
			// is stored.
			get { return Double.Parse(LoadOption("RibItem.DefaultScale") ?? "0.5", CultureInfo.InvariantCulture); }
			set
			{
				// Zero and negative scales throw ArgumentOutOfRangeException and are not stored.
				if(value <= 0)
				{
					throw new ArgumentOutOfRangeException(nameof(value));
				}
				SetOption("RibItem.DefaultScale", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#region Расположение стрелок направления воздуха над вершинами

		private Boolean? _airflowArrowAreAboveRibs;

		/// <summary>
		///     Признак того, что стрелки направления воздуха располагаются над выработками
		/// </summary>
		public Boolean AirflowArrowAreAboveRibs
		{
			get
			{
				// Cached after the first read or any set, so later direct changes in the store are
				// not seen; a missing value means False.
				if(_airflowArrowAreAboveRibs.HasValue)
				{
					return _airflowArrowAreAboveRibs.Value;
				}
					
				_airflowArrowAreAboveRibs = Boolean.Parse(LoadOption("RibItem.AirflowArrowAreAboveRibs") ?? "False");

				return _airflowArrowAreAboveRibs.Value;
			}
			set
			{
				_airflowArrowAreAboveRibs = value;
				// Boolean's ToString ignores the culture argument and always writes "True" or
				// "False", which Boolean.Parse reads back.
				SetOption("RibItem.AirflowArrowAreAboveRibs", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#endregion
	}
}
