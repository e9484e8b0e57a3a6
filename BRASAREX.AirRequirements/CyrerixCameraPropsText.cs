/*
 * Supplies the English and Russian UI strings for the camera properties section, each keyed by a
 * fixed Guid. TextIds lists the ids this module answers. Text maps an id and a language id to a
 * string: English when the language id equals EnglishUILanguage.IdValue, Russian for any other id.
 * Adding a string means adding a field, a yield in TextIds and a branch in Text; a key missing
 * from Text reads as an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Keys and texts live in one class, so each id's Guid, its listing and its strings can be kept
	/// in step in one place.
	/// </summary>
	internal class CyrerixCameraPropsText: IUITextModule
	{
		/// <summary>
		/// These are static readonly because a Guid cannot be a compile-time const. Each is parsed
		/// once during type initialization, and changing a value changes the key callers must use
		/// to look the text up.
		/// </summary>
		public static readonly Guid CameraTypeId = new Guid( "626cc9d1-8279-42ea-99ad-a1d730b2f145" );
		public static readonly Guid AssemblyGalleryId = new Guid( "f5cffe6d-45a7-487b-90bd-b853e5bfe99f" );
		public static readonly Guid ElectricMachinesCameraId = new Guid( "838eaf3e-bc7a-4b29-a1c6-2960238e3993" );
		public static readonly Guid GarageId = new Guid( "03fcdb32-7beb-481a-9e33-c2630d91c0e0" );
		public static readonly Guid ExplosivesDepotId = new Guid( "10677dca-ed59-4e42-979a-84b197c75eda" );
		public static readonly Guid StorageOfFuelsAndLubricantsId = new Guid( "6532f57f-f7ee-479c-a908-312494546e1e" );
		public static readonly Guid AirwayId = new Guid( "3326fe3e-eb50-40e9-93de-46df07cf6d3a" );
		public static readonly Guid CrossAreaId = new Guid( "f524b90e-525b-45af-bc8e-888ad93f488e" );
		public static readonly Guid VolumeId = new Guid( "d164a954-c7a3-4e11-8b9c-f7702a924813" );
		public static readonly Guid OperationsId = new Guid( "3682ca30-ca64-44de-8da8-b960de933db4" );
		public static readonly Guid ElectricWeldingId = new Guid( "03d1c325-9b98-458b-ae60-cb5029079845" );
		public static readonly Guid GasWeldingId = new Guid( "c0786fb1-b3ba-4475-b7b8-4996e4c5082f" );
		public static readonly Guid BlacksmithWorksId = new Guid( "c9151367-b405-45cf-ae51-990b81c24c85" );
		public static readonly Guid AbrasiveToolsId = new Guid( "1328ea0b-9b46-4b05-9e6b-1dd86d56e252" );
		public static readonly Guid ElectricWeldingPostsId = new Guid( "20f367c0-f8cc-4b10-979a-b3bec1ad0570" );
		public static readonly Guid GasWeldingPostsId = new Guid( "54faa045-5073-48f1-86b3-7f42fd477fb6" );
		public static readonly Guid CountId = new Guid( "ee43ff18-aafd-431a-b191-3c88a931ffbc" );
		public static readonly Guid ElectrodesId = new Guid( "910da7d2-13c9-4e9d-a2e7-aa600235d161" );
		/// <summary>
		/// Keys from here through Zm7Id are electrode grades. Their texts are grade codes, written
		/// in Latin letters for English and Cyrillic for Russian.
		/// </summary>
		public static readonly Guid Oma2Id = new Guid( "4b5908f1-b7f8-4ab2-9eb7-d166598ba396" );
		public static readonly Guid Ano1Id = new Guid( "8043f52e-d8ae-4464-be9f-cd9339ac1d76" );
		public static readonly Guid Ano3Id = new Guid( "40b359e9-f6ee-4fb4-a310-91d4eac27edc" );
		public static readonly Guid Ano4Id = new Guid( "443ec643-5700-4546-aa77-cbe06f60ac97" );
		public static readonly Guid Ozs3Id = new Guid( "c8b3e120-2459-4ec9-84de-b239cd0181d1" );
		public static readonly Guid Ozs6Id = new Guid( "5fde96b8-a42f-4df9-8b84-d173d14af9b5" );
		public static readonly Guid Uoni1345Id = new Guid( "71c813f6-2bc0-4c54-a3f8-e11d5f9ab70b" );
		public static readonly Guid Zm7Id = new Guid( "2cde0065-d0f9-4079-813d-fc8c453d8d79" );
		/// <summary>
		/// ConsumptionId, CountId, DiameterId and InputAreaId name quantities rather than a single
		/// section, so one label can serve several groups.
		/// </summary>
		public static readonly Guid ConsumptionId = new Guid( "62904520-52ea-4d89-a1a3-8ba20afceb3a" );
		public static readonly Guid GasWeldingTypeId = new Guid( "70354f64-4bae-4094-9b53-2c9e4fff0fc1" );
		public static readonly Guid AcetyleneId = new Guid( "f7f3ec0d-7195-49ee-a4e2-112bc7b32d05" );
		public static readonly Guid KeroseneId = new Guid( "3230516f-798c-4a4a-9846-a29ed8776884" );
		public static readonly Guid ExhaustHoodsId = new Guid( "26516dca-144a-4afe-bb75-1acdac539c7e" );
		public static readonly Guid InputAreaId = new Guid( "d812b25d-a251-496e-b1aa-98aca11e5f6e" );
		public static readonly Guid GrindingMachinesId = new Guid( "79191555-d130-40a7-9e1c-d745196d4dd1" );
		public static readonly Guid AbrasiveWheelId = new Guid( "cc711e36-24ce-4d02-8cc9-7dba7cf28682" );
		public static readonly Guid DiameterId = new Guid( "07d9cd3d-4bd0-4b40-827c-480007b2e5b3" );
		public static readonly Guid PeopleId = new Guid( "e2168341-67c6-4161-a129-f396a45c144b" );

		#region IUITextModule Members

		/// <summary>
		/// An iterator that yields the 36 declared ids in declaration order. Nothing is cached, so
		/// each enumeration starts again from CameraTypeId.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return CameraTypeId;
				yield return AssemblyGalleryId;
				yield return ElectricMachinesCameraId;
				yield return GarageId;
				yield return ExplosivesDepotId;
				yield return StorageOfFuelsAndLubricantsId;
				yield return AirwayId;
				yield return CrossAreaId;
				yield return VolumeId;
				yield return OperationsId;
				yield return ElectricWeldingId;
				yield return GasWeldingId;
				yield return BlacksmithWorksId;
				yield return AbrasiveToolsId;
				yield return ElectricWeldingPostsId;
				yield return GasWeldingPostsId;
				yield return CountId;
				yield return ElectrodesId;
				yield return Oma2Id;
				yield return Ano1Id;
				yield return Ano3Id;
				yield return Ano4Id;
				yield return Ozs3Id;
				yield return Ozs6Id;
				yield return Uoni1345Id;
				yield return Zm7Id;
				yield return ConsumptionId;
				yield return GasWeldingTypeId;
				yield return AcetyleneId;
				yield return KeroseneId;
				yield return ExhaustHoodsId;
				yield return InputAreaId;
				yield return GrindingMachinesId;
				yield return AbrasiveWheelId;
				yield return DiameterId;
				yield return PeopleId;
			}
		}

		/// <returns>Empty string if text is not found.</returns>
		public string Text( Guid textId, Guid languageId )
		{
			// The language is tested once. Any language id other than English, including an
			// unrecognised one, gets the Russian text.
			var isEnglish = ( languageId == EnglishUILanguage.IdValue );

			// The branches are tried one after another until an id matches. Because every key
			// differs, their order does not change the result, only how many comparisons a late
			// key costs.
			if( textId == CameraTypeId )
			{
				return isEnglish ? "Camera type:" : "Тип камеры:";
			}

			if( textId == AssemblyGalleryId )
			{
				return isEnglish ? "Assembly gallery" : "Монтажный штрек лавы";
			}

			if( textId == ElectricMachinesCameraId )
			{
				return isEnglish ? "Electric machines camera" : "Подземная электромеханическая мастерская";
			}

			if( textId == GarageId )
			{
				return isEnglish ? "Garage" : "Гараж";
			}

			if( textId == ExplosivesDepotId )
			{
				return isEnglish ? "Explosives depot" : "Склад взрывчатых материалов";
			}

			if( textId == StorageOfFuelsAndLubricantsId )
			{
				return isEnglish ? "Storage of fuels and lubricants" : "Склад горюче-смазочных материалов";
			}

			if( textId == AirwayId )
			{
				return isEnglish ? "Airway" : "Выработка";
			}

			// Labels that sit beside an input, such as this one, end with a colon. Group headers
			// like Operations or Garage have none.
			if( textId == CrossAreaId )
			{
				return isEnglish ? "Cross-section:" : "Сечение:";
			}

			if( textId == VolumeId )
			{
				return isEnglish ? "Volume:" : "Объем:";
			}

			if( textId == OperationsId )
			{
				return isEnglish ? "Operations" : "Выполняемые операции";
			}

			if( textId == ElectricWeldingId )
			{
				return isEnglish ? "Electric welding" : "Электросварка";
			}

			if( textId == GasWeldingId )
			{
				return isEnglish ? "Gas welding" : "Газосварка";
			}

			if( textId == BlacksmithWorksId )
			{
				return isEnglish ? "Blacksmith works" : "Кузнечные работы";
			}

			if( textId == AbrasiveToolsId )
			{
				return isEnglish ? "Abrasive tools" : "Абразивные инструменты";
			}

			if( textId == ElectricWeldingPostsId )
			{
				return isEnglish ? "Electric welding posts" : "Посты электросварки";
			}

			if( textId == GasWeldingPostsId )
			{
				return isEnglish ? "Gas welding posts" : "Посты газосварки";
			}

			if( textId == CountId )
			{
				return isEnglish ? "Count:" : "Количество:";
			}

			if( textId == ElectrodesId )
			{
				return isEnglish ? "Electrodes:" : "Электроды:";
			}

			// The electrode grade branches run in the reverse of their TextIds order. The result
			// is the same, since each id matches exactly one branch.
			if( textId == Zm7Id )
			{
				return isEnglish ? "ZM-7" : "ЦМ-7";
			}

			if( textId == Uoni1345Id )
			{
				return isEnglish ? "UONI-13/45" : "УОНИ-13/45";
			}

			if( textId == Ozs6Id )
			{
				return isEnglish ? "OZS-6" : "ОЗС-6";
			}

			if( textId == Ozs3Id )
			{
				return isEnglish ? "OZS-3" : "ОЗС-3";
			}

			if( textId == Ano4Id )
			{
				return isEnglish ? "ANO-4" : "АНО-4";
			}

			if( textId == Ano3Id )
			{
				return isEnglish ? "ANO-3" : "АНО-3";
			}

			if( textId == Ano1Id )
			{
				return isEnglish ? "ANO-1" : "АНО-1";
			}

			if( textId == Oma2Id )
			{
				return isEnglish ? "OMA-2" : "ОМА-2";
			}

			if( textId == ConsumptionId )
			{
				return isEnglish ? "Consumption:" : "Расход:";
			}

			if( textId == GasWeldingTypeId )
			{
				return isEnglish ? "Type" : "Тип:";
			}

			// Acetylene and Kerosene are the two gas welding kinds, labelled under
			// GasWeldingTypeId.
			if( textId == AcetyleneId )
			{
				return isEnglish ? "Acetylene" : "Ацетиленовая";
			}

			if( textId == KeroseneId )
			{
				return isEnglish ? "Kerosene" : "Керосиновая";
			}

			if( textId == ExhaustHoodsId )
			{
				return isEnglish ? "Exhaust hoods" : "Вытяжные зонты";
			}

			// InputAreaId is declared between ExhaustHoodsId and GrindingMachinesId, so it sits
			// next to the exhaust hood entries both in TextIds and here.
			if( textId == InputAreaId )
			{
				return isEnglish ? "Input area:" : "Площадь входа:";
			}

			if( textId == GrindingMachinesId )
			{
				return isEnglish ? "Grinding machines" : "Заточные станки";
			}

			if( textId == AbrasiveWheelId )
			{
				return isEnglish ? "Abrasive wheel" : "Абразивный круг";
			}

			if( textId == DiameterId )
			{
				return isEnglish ? "Diameter:" : "Диаметр:";
			}

			// PeopleId is the last key, matching its place at the end of the field list and of
			// TextIds.
			if( textId == PeopleId )
			{
				return isEnglish ? "People" : "Люди";
			}

			// An unknown id yields an empty string rather than an exception, so a key listed in
			// TextIds but missing a branch shows as a blank label.
			return "";
		}

		#endregion
	}
}
