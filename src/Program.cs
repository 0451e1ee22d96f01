/*
 * Configures and starts the web host: it binds two configuration sections to options types,
 * registers an in-memory distributed cache and the scoped services, enables MVC controllers with
 * views, then maps the default route and runs.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Torvovex.Utilities.PaymentWidget.Configurations;
using Torvovex.Utilities.PaymentWidget.Configurations.PaymentApi;
using Torvovex.Utilities.PaymentWidget.Services;
using Torvovex.Utilities.PaymentWidget.Services.Booking;
using Torvovex.Utilities.PaymentWidget.Services.ClientService;
using Torvovex.Utilities.PaymentWidget.Services.Cryptography;
using Torvovex.Utilities.PaymentWidget.Services.MakePaymentWidgwet;
using Torvovex.Utilities.PaymentWidget.Services.Payment;

var builder = WebApplication.CreateBuilder(args);

// The colon addresses a nested section, so the PaymentAPI values are read from under Urls.
builder.Services.Configure<PaymentApiSettings>(builder.Configuration.GetSection("Urls:PaymentAPI"));
builder.Services.Configure<PaymentWidgetSettings>(builder.Configuration.GetSection("PaymentWidgetSettings"));
// This cache lives in process memory, so its entries are lost when the process restarts.
builder.Services.AddDistributedMemoryCache();
// Scoped registrations give each request its own instance of the service.
builder.Services.AddScoped<IPaymentService, PaymentService>();
builder.Services.AddScoped<ICachedService, CachedService>();
builder.Services.AddScoped<IBookingService, BookingService>();
builder.Services.AddScoped<IClientService, ClientService>();
builder.Services.AddScoped<ICryptographyService, CryptographyService>();
builder.Services.AddScoped<IMakePaymentWidgetService, MakePaymentWidgetService>();
builder.Services.AddControllersWithViews();

var app = builder.Build();
app.MapDefaultControllerRoute();
app.Run();
