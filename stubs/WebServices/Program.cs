// Stand-in for the three web services that the app calls and that can't be reached here: Google's
// weather feed (/ig/api), GeoNames' search (/searchJSON) and Bing's geocode SOAP service. It answers
// all three from cities.csv (name, latitude, longitude, current °F, condition, humidity %, wind, then
// four days of high °F, low °F and condition); the program reaches it as its HTTP proxy.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.Create(args);
var cities = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "cities.csv")).Select(line => line.Split(',')).ToArray();
var invariant = CultureInfo.InvariantCulture;

XElement Data(string name, object value) => new XElement(name, new XAttribute("data", value));
XElement Icon(string condition) => Data("icon", "/ig/images/weather/" + condition.ToLowerInvariant().Replace(' ', '_') + ".gif");

app.MapGet("/ig/api", (string weather) =>
{
    var city = cities.FirstOrDefault(c => string.Equals(c[0], weather, StringComparison.OrdinalIgnoreCase));
    var reply = new XElement("weather");
    if (city == null)
    {
        reply.Add(Data("problem_cause", ""));
    }
    else
    {
        int tempF = int.Parse(city[3]);
        reply.Add(new XElement("forecast_information", Data("city", city[0]), Data("forecast_date", DateTime.Today.ToString("yyyy-MM-dd")), Data("unit_system", "US")),
            new XElement("current_conditions", Data("condition", city[4]), Data("temp_f", tempF), Data("temp_c", (int)Math.Round((tempF - 32) * 5 / 9.0)),
                Data("humidity", "Humidity: " + city[5] + "%"), Icon(city[4]), Data("wind_condition", "Wind: " + city[6])),
            Enumerable.Range(0, 4).Select(i => new XElement("forecast_conditions", Data("day_of_week", DateTime.Today.AddDays(i).ToString("ddd", invariant)),
                Data("low", city[8 + 3 * i]), Data("high", city[7 + 3 * i]), Icon(city[9 + 3 * i]), Data("condition", city[9 + 3 * i]))));
    }
    return Results.Content(new XElement("xml_api_reply", new XAttribute("version", "1"), reply).ToString(), "text/xml");
});

app.MapGet("/searchJSON", (string name_startsWith, int maxRows) =>
{
    var found = cities.Where(c => c[0].StartsWith(name_startsWith, StringComparison.OrdinalIgnoreCase)).ToArray();
    return Results.Json(new { totalResultsCount = found.Length, geonames = found.Take(maxRows).Select(c => new { name = c[0], lat = c[1], lng = c[2] }) });
});

app.MapPost("/webservices/v1/geocodeservice/GeocodeService.svc", async (HttpRequest request) =>
{
    var body = await XDocument.LoadAsync(request.Body, LoadOptions.None, default);
    double Read(string name) => double.Parse(body.Descendants().First(e => e.Name.LocalName == name).Value, invariant);
    double latitude = Read("Latitude"), longitude = Read("Longitude");
    // The nearest city is picked by squared difference in degrees over every row of cities.csv,
    // and the reply holds only its Locality, where Bing's service fills in a full address.
    var nearest = cities.OrderBy(c => Math.Pow(double.Parse(c[1], invariant) - latitude, 2) + Math.Pow(double.Parse(c[2], invariant) - longitude, 2)).First();
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", contracts = "http://dev.virtualearth.net/webservices/v1/geocode/contracts",
        geocode = "http://dev.virtualearth.net/webservices/v1/geocode", common = "http://dev.virtualearth.net/webservices/v1/common";
    var reply = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(contracts + "ReverseGeocodeResponse",
        new XElement(contracts + "ReverseGeocodeResult", new XElement(geocode + "Results", new XElement(geocode + "GeocodeResult",
            new XElement(geocode + "Address", new XElement(common + "Locality", nearest[0]))))))));
    return Results.Content(reply.ToString(), "text/xml; charset=utf-8");
});

app.Run();
