/*
 * Round-trips the emergency plan's data documents through temp files: the phone book of contacts,
 * the responsible persons with ResponsibleContact entries made from those contacts, and the
 * sensors list. All services are process-wide Default instances. Each test therefore clears them
 * at the start and again in a finally, and the collection attribute keeps these tests from running
 * in parallel with others of the same collection. SaveAndLoad writes a service to a file, empties
 * it and reads the file back, so the assertions see only what came from the file. The form test
 * drives the responsible persons view model, whose rows add a contact when it is toggled and drop
 * it when it is toggled again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// The plan's responsible persons, phone book and sensors lists are kept as data documents of
    /// the scheme, saved and read back whole.
    /// </summary>
    [Collection("EmergencyPlanServices")]
    public class ResponsiblePersonsTests
    {
        public ResponsiblePersonsTests()
        {
            // This is set in the constructor, which xUnit runs for every test, before any
            // service's Default is touched.
            IoC.SkipAssemblyLoading = true;
        }

        static void SaveAndLoad(DataDocumentService service)
        {
            // GetTempFileName creates an empty file with a unique name; the finally removes it
            // even when saving or loading throws.
            var fileName = Path.GetTempFileName();
            try
            {
                service.SaveToFile(fileName);
                // Clearing between saving and loading removes the in-memory items, so whatever is
                // present afterwards was loaded from the file.
                service.ClearAll();
                service.LoadFromFile(fileName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void PersonsAndPhoneBookSurviveSavingAndLoading()
        {
            var phoneBook = ResponsibleContactsService.Default;
            var persons = ResponsiblePersonsService.Default;
            phoneBook.ClearAll();
            persons.ClearAll();
            try
            {
                var office = new ResponsibleContactModel { Organization = "Диспетчерская", Phone = "2-15" };
                var surface = new ResponsibleContactModel { Organization = "Поверхность", Phone = "3-40" };
                phoneBook.AddContact(office);
                phoneBook.AddContact(surface);
                var engineer = new ResponsiblePersonModel
                {
                    PersonPosition = "Главный инженер",
                    PersonRole = ResponsiblePersonRoles.Responsible,
                    PersonGroup = ResponsiblePersonGroups.User,
                    PersonContacts = new List<ResponsibleContact>
                    {
                        CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(office),
                        CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(surface)
                    }
                };
                persons.AddPerson(engineer);

                SaveAndLoad(phoneBook);
                SaveAndLoad(persons);

                // Phones are sorted so the order in which the phone book keeps its contacts does
                // not matter.
                Assert.Equal(new[] { "2-15", "3-40" }, phoneBook.Contacts.Select(c => c.Phone).OrderBy(p => p));
                var loaded = persons.Persons.Single(p => p.Id == engineer.Id);
                Assert.Equal("Главный инженер", loaded.PersonPosition);
                Assert.Equal(2, loaded.PersonContacts.Count);
                // Reading adds the built-in persons: the operator executes, the directors answer.
                Assert.Equal(new[] { "Главный инженер", "Руководитель горно-спасательных работ", "Руководитель ликвидации аварий" },
                    persons.ResponsiblePersons.Select(p => p.PersonPosition).OrderBy(p => p));
                Assert.Equal("Диспетчер", persons.Executors.Single().PersonPosition);

                // A number changed in the phone book reaches the person; a contact deleted there
                // leaves the person's list.
                phoneBook.DictionaryContacts[office.Id].Phone = "2-16";
                phoneBook.RemoveContact(surface.Id);
                // UpdateAllPersonContacts brings every person's contact list in line with the
                // phone book: the changed number 2-16 shows, and the removed surface contact is
                // gone, leaving one entry.
                persons.UpdateAllPersonContacts();
                Assert.Equal("2-16", persons.Persons.Single(p => p.Id == engineer.Id).PersonContacts.Single().Phone);
            }
            finally
            {
                phoneBook.ClearAll();
                persons.ClearAll();
            }
        }

        [Fact]
        public void PersonStoredAsBothExecutorAndResponsibleIsReadBackAsResponsible()
        {
            var persons = ResponsiblePersonsService.Default;
            persons.ClearAll();
            try
            {
                var engineer = new ResponsiblePersonModel
                {
                    PersonPosition = "Главный инженер",
                    PersonRole = ResponsiblePersonRoles.Executor | ResponsiblePersonRoles.Responsible
                };
                persons.AddPerson(engineer);

                SaveAndLoad(persons);

                // A role with both flags, Executor | Responsible, comes back as Responsible alone
                // after saving and loading.
                Assert.Equal(ResponsiblePersonRoles.Responsible, persons.Persons.Single(p => p.Id == engineer.Id).PersonRole);
            }
            finally
            {
                persons.ClearAll();
            }
        }

        [Fact]
        public void FormAddsAndRemovesAPhoneBookContactOfAPerson()
        {
            var phoneBook = ResponsibleContactsService.Default;
            var persons = ResponsiblePersonsService.Default;
            phoneBook.ClearAll();
            persons.ClearAll();
            try
            {
                var office = new ResponsibleContactModel { Organization = "Диспетчерская", Phone = "2-15" };
                phoneBook.AddContact(office);
                var engineer = new ResponsiblePersonModel { PersonPosition = "Главный инженер", PersonRole = ResponsiblePersonRoles.Executor };
                persons.AddPerson(engineer);
                // The view model is built from the current Default services, so the person added
                // above appears as a row.
                var form = new ResponsiblePersonsFormVM();
                var row = form.ResponsiblePersons.Single(r => r.Person?.Id == engineer.Id);

                // Toggling a contact that the row lacks adds it; toggling the same contact again
                // removes it and leaves the list empty.
                row.ToggledContact = office;
                Assert.Equal("2-15", row.Person.PersonContacts.Single().Phone);
                row.ToggledContact = office;
                Assert.Empty(row.Person.PersonContacts);

                // The blank row becomes a person with the contact, and a new blank row follows it.
                form.ResponsiblePersons.Last().ToggledContact = office;
                // The former blank row sits at index 1, after the engineer's row, and now holds
                // the contact.
                Assert.Equal(office.Id, form.ResponsiblePersons[1].PersonContacts.Single().Id);
                Assert.Null(form.ResponsiblePersons.Last().Person);
            }
            finally
            {
                phoneBook.ClearAll();
                persons.ClearAll();
            }
        }

        [Fact]
        public void SensorsSurviveSavingAndLoading()
        {
            var service = SensorsService.Default;
            service.ClearAll();
            try
            {
                var sensor = new SensorsModel { DisplayName = "Метан на исходящей", SensorsOperator = 1, SensorTag = "M-12", SensorHandValue = true };
                service.AddSensor(sensor);
                // The value is attached to the sensor by the sensor's Id.
                service.AddSensorValue(sensor.Id, new SensorValues { TagName = "CH4-1", SensorValue = "2" });
                service.AddSensor(new SensorsModel { DisplayName = "-" });

                // RemoveEmpty drops the sensor named only "-" before saving, so a single sensor is
                // read back.
                service.RemoveEmpty();
                SaveAndLoad(service);

                var loaded = service.SensorsTemplates.Single();
                Assert.Equal(("Метан на исходящей", 1, "M-12", (bool?)true), (loaded.DisplayName, loaded.SensorsOperator, loaded.SensorTag, loaded.SensorHandValue));
                Assert.Equal(("CH4-1", "2"), (loaded.SensorsValueTemplates.Single().TagName, loaded.SensorsValueTemplates.Single().SensorValue));
            }
            finally
            {
                service.ClearAll();
            }
        }

        [Fact]
        public void EmptyPersonsAreDroppedButNotOnesWithARoleOrContacts()
        {
            var persons = ResponsiblePersonsService.Default;
            persons.ClearAll();
            try
            {
                var blank = new ResponsiblePersonModel { PersonRole = ResponsiblePersonRoles.None };
                var withRole = new ResponsiblePersonModel { PersonRole = ResponsiblePersonRoles.Executor };
                var withContact = new ResponsiblePersonModel
                {
                    PersonRole = ResponsiblePersonRoles.None,
                    PersonContacts = new List<ResponsibleContact> { new ResponsibleContact() }
                };
                persons.AddPerson(blank);
                persons.AddPerson(withRole);
                persons.AddPerson(withContact);

                // Only the person with role None and no contacts goes; a role, or a single contact
                // even when blank, is enough to stay.
                persons.RemoveEmpty();

                // Ids are sorted on both sides, so the check ignores list order.
                Assert.Equal(new[] { withRole.Id, withContact.Id }.OrderBy(i => i), persons.Persons.Select(p => p.Id).OrderBy(i => i));
            }
            finally
            {
                persons.ClearAll();
            }
        }
    }
}
