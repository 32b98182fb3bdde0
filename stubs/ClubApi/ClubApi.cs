// Stand-in for the club's web API that Webservice.cs calls (it can't be had here): the same calls
// under /api/v1/, answered from a JSON data file (data.json beside it, or --data PATH). Start it
// with --urls http://127.0.0.1:PORT. A posted ticker message is written back to that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace ClubApi
{
    public static class ClubApi
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        public static WebApplication Create(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            string path = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
            JsonObject data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            WebApplication app = builder.Build();
            var api = app.MapGroup("/api/v1");

            JsonObject User(string username)
            {
                JsonObject user = data["members"].AsArray().First(member => (string)member["username"] == username).DeepClone().AsObject();
                user.Remove("password");
                return user;
            }

            bool IsMember(string username, string password)
            {
                return data["members"].AsArray().Any(member => (string)member["username"] == username && (string)member["password"] == password);
            }

            // Newest first by the given date, paged by offset and limit, authors filled in.
            JsonArray Newest(string list, string date, int? offset, int? limit)
            {
                var items = data[list].AsArray().OrderByDescending(item => (DateTime)item[date]).Skip(offset ?? 0).Take(limit ?? int.MaxValue);
                return new JsonArray(items.Select(item =>
                {
                    JsonObject copy = item.DeepClone().AsObject();
                    copy["author"] = User((string)item["author"]);
                    return (JsonNode)copy;
                }).ToArray());
            }

            IEnumerable<JsonNode> Teams()
            {
                return data["groups"].AsArray().SelectMany(group => group["teams"].AsArray());
            }

            IResult Error(int status, string message)
            {
                return Results.Json(new JsonObject { ["error"] = message }, statusCode: status);
            }

            api.MapPost("user-check", async (HttpRequest request) =>
            {
                IFormCollection form = await request.ReadFormAsync();
                return IsMember(form["username"], form["password"]) ? Results.Json(new JsonObject { ["user"] = User(form["username"]) }) : Error(401, "wrong username or password");
            });

            api.MapGet("news", (int? offset, int? limit) => Results.Json(new JsonObject { ["news"] = Newest("news", "publishedAt", offset, limit) }));

            api.MapGet("events", (int? offset, int? limit) => Results.Json(new JsonObject { ["events"] = Newest("events", "publishedAt", offset, limit) }));

            api.MapGet("teams", () => Results.Json(new JsonObject
            {
                ["groups"] = new JsonArray(data["groups"].AsArray().Select(group => (JsonNode)new JsonObject
                {
                    ["label"] = group["label"].DeepClone(),
                    ["position"] = group["position"].DeepClone(),
                    ["teams"] = new JsonArray(group["teams"].AsArray().Select(team => (JsonNode)new JsonObject
                    {
                        ["id"] = team["id"].DeepClone(),
                        ["label"] = team["label"].DeepClone(),
                        ["klasse"] = team["klasse"].DeepClone(),
                        ["position"] = team["position"].DeepClone()
                    }).ToArray())
                }).ToArray())
            }));

            api.MapGet("team/{id:int}", (int id) => Teams().FirstOrDefault(team => (int)team["id"] == id) is JsonNode team ? Results.Json(team.DeepClone()) : Error(404, "unknown team"));

            api.MapPost("community", async (HttpRequest request) =>
            {
                IFormCollection form = await request.ReadFormAsync();
                if (!IsMember(form["username"], form["password"]))
                {
                    return Error(401, "wrong username or password");
                }
                return Results.Json(new JsonObject
                {
                    ["community"] = new JsonArray(data["community"].AsArray().Select(entry =>
                    {
                        JsonObject copy = entry.DeepClone().AsObject();
                        int diff = (int)entry["neu_ttr"] - (int)entry["alt_ttr"];
                        copy["diff"] = diff > 0 ? "+" + diff : diff.ToString();
                        return (JsonNode)copy;
                    }).ToArray())
                });
            });

            api.MapGet("ticker", () => Results.Json(new JsonObject { ["messages"] = Newest("ticker", "createdAt", null, null) }));

            api.MapPost("ticker", async (HttpRequest request) =>
            {
                IFormCollection form = await request.ReadFormAsync();
                if (!IsMember(form["username"], form["password"]))
                {
                    return Error(401, "wrong username or password");
                }
                if (string.IsNullOrEmpty(form["message"]))
                {
                    return Error(400, "empty message");
                }
                lock (data)
                {
                    data["ticker"].AsArray().Add(new JsonObject
                    {
                        ["createdAt"] = DateTime.Now,
                        ["message"] = (string)form["message"],
                        ["match"] = (string)form["match"],
                        ["author"] = (string)form["username"]
                    });
                    File.WriteAllText(path, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                }
                return Results.Json(new JsonObject());
            });

            api.MapGet("matches", () => Results.Json(new JsonObject { ["matches"] = data["matches"].DeepClone() }));

            return app;
        }
    }
}
