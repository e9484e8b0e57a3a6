/*
 * Checks that Newtonsoft.Json maps the camelCase JSON of an operating part onto
 * ImportFromJsonPosition. Plain fields map directly, the guide and the rescue missions become
 * dictionaries keyed by Guid, and the guide's order comes as a separate list. The ids are fresh
 * Guids spliced into the JSON text, so each dictionary lookup shows that the keys were parsed as
 * Guids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.EmergencyPlan;
using Newtonsoft.Json;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// The operating part of the plan comes as a JSON list of positions, read the way
    /// AddOperatingPartInPositionsCommand reads it, before it is written into the scheme's positions.
    /// </summary>
    public class OperatingPartImportTests
    {
        [Fact]
        public void JsonOperatingPartReadsIntoPositions()
        {
            var positionId = Guid.NewGuid();
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();
            var engineer = Guid.NewGuid();
            var mission = Guid.NewGuid();
            // The guide keys appear as first then second, while guideOrderBy lists second before
            // first, so the order list is read as given and not taken from the dictionary.
            var json = @"[{
                ""id"": """ + positionId + @""",
                ""name"": ""12"",
                ""title"": ""Пожар на конвейерном штреке"",
                ""type"": ""NonReversible"",
                ""waysOut"": ""по штреку к стволу"",
                ""accidentType"": 1,
                ""guide"": {
                    """ + first + @""": { ""id"": """ + first + @""", ""label"": ""Вызвать ВГСЧ"",
                        ""responsible"": { ""id"": """ + engineer + @""", ""position"": ""Горный диспетчер"" } },
                    """ + second + @""": { ""id"": """ + second + @""", ""label"": ""Вывести людей"", ""waitForResponsibleNotified"": true,
                        ""responsible"": { ""id"": """ + engineer + @""", ""position"": ""Горный диспетчер"" } }
                },
                ""guideOrderBy"": [""" + second + @""", """ + first + @"""],
                ""missionsMineRescuers"": {
                    """ + mission + @""": { ""id"": """ + mission + @""", ""department"": { ""name"": ""1-е отделение"" }, ""description"": ""Разведка"" }
                }
            }]";

            // ToDictionary on Id would throw if two positions shared an id; here there is only one
            // position.
            var positions = JsonConvert.DeserializeObject<List<ImportFromJsonPosition>>(json).ToDictionary(p => p.Id);

            var position = positions[positionId];
            Assert.Equal("12", position.Name);
            Assert.Equal("NonReversible", position.Type);
            Assert.Equal("по штреку к стволу", position.WaysOut);
            Assert.Equal(1, position.AccidentType);
            Assert.Equal(new[] { second, first }, position.GuideOrderBy);
            // Only the second step sets waitForResponsibleNotified; both steps name the same
            // responsible, who is read back by id and position.
            Assert.True(position.Guide[second].WaitForResponsibleNotified);
            Assert.Equal("Горный диспетчер", position.Guide[first].Responsible.Position);
            Assert.Equal(engineer, position.Guide[first].Responsible.Id);
            Assert.Equal("1-е отделение", position.MissionsMineRescuers[mission].Department.Name);
        }
    }
}
